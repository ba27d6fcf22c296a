//* @file                   ScrollRectSnap.cs
//* @brief                  This Script helps to move screenshot to center position in toy board.               
//* @date                   20-Aug-2018
/// <summary>
/// This Script helps to move screenshot to center position in toy board.
/// </summary>

using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour
{
    /// <summary>
    /// This is screenshot panel.
    /// </summary>
    public RectTransform panel;

    /// <summary>
    /// This is reference of screenshot image.
    /// </summary>
    public Image[] img;

    /// <summary>
    /// This is center of mask image.
    /// </summary>
    public RectTransform center;

    /// <summary>
    /// This stores distance of screenshot.
    /// </summary>
    private float[] distance;

    /// <summary>
    /// This is to check if image is beign dragged or not.
    /// </summary>
    private bool dragging;

    /// <summary>
    /// This stores the distance between the first
    /// two screenshots.
    /// </summary>
    private int imageDistance;

    /// <summary>
    /// This stores the index of closest center screenshot.
    /// </summary>
    private int minImageNum;

    [SerializeField]
    private Color defaultgray;
    [SerializeField]
    private Color Orange;

    public Image[] NavigationImage;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        // This needs at least two images, because img[1] is read below. NavigationImage must be at
        // least as long as img.
        int imageLength = img.Length;

        //Allocating value to array
        distance = new float[imageLength];

        //Initializing begin panel position
        imageDistance = (int)Mathf.Abs(img[1].GetComponent<RectTransform>().anchoredPosition.x - img[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        for (int i = 0; i < img.Length; i++)
        {
            // World-space x distances are recomputed every frame.
            distance[i] = Mathf.Abs(center.transform.position.x - img[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distance);
        for (int a = 0; a < img.Length; a++)
        {
            // Exact equality works because minDistance comes from the same array. On ties, the
            // last index wins and more than one indicator turns orange.
            if (minDistance == distance[a])
            {
                minImageNum = a;
                NavigationImage[a].GetComponent<Image>().color = Orange;
            }
            else
            {
                NavigationImage[a].GetComponent<Image>().color = defaultgray;
            }
        }

        if (!dragging)
        {
            // The target is -index × spacing. For example, image 2 with spacing 600 gives x -1200,
            // which assumes even spacing starting at panel x 0.
            LerpToImage(minImageNum * -imageDistance);
        }
    }

    /// <summary>
    /// This function is used to Move screen shot
    /// to certain position.
    /// </summary>
    void LerpToImage(int position)
    {
        // At 60 fps, t is about 0.167, so each frame covers a sixth of the remaining gap.
        // Mathf.Lerp clamps t to 1, so frames of 0.1 s or longer jump straight to the target.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
    }

    /// <summary>
    /// This function is used to Move screen
    /// shot to first position.
    /// </summary>
    public void SnapToFirst()
    {
        // This jumps without easing. Update then keeps the panel on image 0, which sits at x 0.
        panel.anchoredPosition = new Vector2(0, panel.anchoredPosition.y);
    }

    /// <summary>
    /// This call back is called to indicate that dragging is going.
    /// </summary>
    public void StartDrag()
    {
        // StartDrag and EndDrag must be wired to drag events. While dragging, Update only recolors
        // the indicators.
        dragging = true;
    }

    /// <summary>
    /// This call back is called to indicate that dragging is not going.
    /// </summary>
    public void EndDrag()
    {
        dragging = false;
    }
}
