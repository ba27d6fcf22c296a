//* @file                   RenderToTexture.cs
//* @brief                  Saves what the camera shows as a PNG file.
//* @date                   13-Dec-2026

using System.IO;
using UnityEngine;

/// <summary>
/// Saves what the camera shows as a PNG file.
/// </summary>
public class RenderToTexture : MonoBehaviour
{
    /// <summary>
    /// Reads the rendered screen into a texture and writes it as a PNG at path.
    /// Call it at the end of a frame, once the camera has rendered.
    /// </summary>
    public void CaptureCanvas(string path)
    {
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        File.WriteAllBytes(path, texture.EncodeToPNG());
    }
}
