/*
 * Static helpers that write to the Unity console: messages wrapped in rich-text color tags, a
 * space-separated dump of any enumerable, and comma-separated decimal byte values, optionally with
 * a prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class DebugExt
{
    public static void LogRed(string content)
    {
        Debug.Log(string.Format("<color=red>{0}</color>",content));
    }

    public static void LogGreen(string content)
    {
        Debug.Log(string.Format("<color=green>{0}</color>",content));
    }

    public static void LogEnumerable(IEnumerable list)
    {
        StringBuilder builder = new StringBuilder();
        // The header is the collection's own ToString, which is the type name unless the type
        // overrides it, followed by a colon.
        builder.Append(list.ToString());
        builder.Append(":");

        foreach (object a in list)
        {
            // A null element throws here, because ToString is called on it.
            builder.Append(a.ToString());
            builder.Append(" ");
        }
        Debug.Log(builder.ToString());
    }

    public static void LogBytes(byte[] bytes)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
        {
            // Each byte becomes its base-10 text, so {1, 255} logs as 1,255, with a trailing
            // comma.
            string item = Convert.ToString((int) bytes[i],10);
            builder.Append(item);
            builder.Append(',');
        }
        Debug.Log(builder.ToString());
    }
    public static void LogBytes(string str,byte[] bytes)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
        {
            string item = Convert.ToString((int)bytes[i], 10);
            builder.Append(item);
            builder.Append(',');
        }
        Debug.Log(str + " "+ builder.ToString());
    }
}
