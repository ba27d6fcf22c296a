// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). There is no Android here:
// an object records the calls made on it, startActivity prints the intent it is given, and
// java.io.File.exists answers from the real file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class AndroidJavaObject
{
    private readonly string className;
    private readonly object[] constructorArgs;
    private readonly List<string> calls = new List<string>();

    public AndroidJavaObject(string className, params object[] args)
    {
        this.className = className;
        constructorArgs = args;
    }

    public T Call<T>(string methodName, params object[] args)
    {
        if (methodName == "exists")
        {
            return (T)(object)File.Exists((string)constructorArgs[0]);
        }
        calls.Add(methodName + "(" + string.Join(", ", args) + ")");
        return (T)(object)this;
    }

    public void Call(string methodName, params object[] args)
    {
        Console.WriteLine(className + "." + methodName + ": " + string.Join(", ", args));
    }

    /// <summary>
    /// A java.io.File or android.net.Uri prints as its path; other objects as their class and the calls made on them.
    /// </summary>
    public override string ToString()
    {
        return constructorArgs.Length == 1 ? constructorArgs[0].ToString() : className + string.Concat(calls.Select(c => "\n  " + c));
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    private static readonly Dictionary<string, string> constants = new Dictionary<string, string>
    {
        ["ACTION_SEND"] = "android.intent.action.SEND",
        ["EXTRA_TEXT"] = "android.intent.extra.TEXT",
        ["EXTRA_STREAM"] = "android.intent.extra.STREAM",
    };

    public AndroidJavaClass(string className) : base(className)
    {
    }

    public T GetStatic<T>(string fieldName)
    {
        object value = fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : constants[fieldName];
        return (T)value;
    }

    /// <summary>
    /// FileProvider.getUriForFile(activity, authority, file): the file's content URI under the authority.
    /// </summary>
    public T CallStatic<T>(string methodName, params object[] args)
    {
        return (T)(object)new AndroidJavaObject("android.net.Uri", "content://" + args[1] + "/" + Path.GetFileName(args[2].ToString()));
    }
}
