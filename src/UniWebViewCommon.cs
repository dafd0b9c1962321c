/*
 * Defines web view helpers: an orientation enum, an edge-inset class with value equality, and a
 * message struct that parses a URL-like string into scheme, path and query arguments. Equality
 * runs through Equals, which both operators call, and GetHashCode stays consistent with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


#region webview delegate

public enum UniWebViewOrientation
{
    Portrait, LandScape
}

[Serializable]

public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    public override int GetHashCode()
    {
        // Sums the four sides, so equal insets hash alike, but (1,0,0,0) and (0,1,0,0) collide.
        return (top + left + bottom + right).GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // Requires an exact runtime type match, so a subclass instance never equals a base
        // instance.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        var inset = (UniWebViewEdgeInsets) obj;
        return top == inset.top && left == inset.left && bottom == inset.bottom && right == inset.right;
    }

    public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        // A null left side is handled here; a null right side reaches Equals and yields false.
        if (ReferenceEquals(inset1, null))
        {
            return ReferenceEquals(inset2, null);
        }
        return inset1.Equals(inset2);
    }

    public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return !(inset1 == inset2);
    }
}

public struct UniWebViewMessage
{
    public string rawMessage { get; private set; }
    public string scheme { get; private set; }
    public string path { get; private set; }

    public Dictionary<string, string> args { get; private set; }

    public UniWebViewMessage(string rawMessage) : this()
    {
        this.rawMessage = rawMessage;
        var components = rawMessage.Split(new string[]{"://"}, StringSplitOptions.None);
        if (components.Length >= 2)
        {
            this.scheme = components[0];
            string subFollowing = string.Empty;
            for (int i = 1; i < components.Length; i++)
            {
                subFollowing += (i > 1 ? "://" : "") + components[i];
            }
            
            var pathAndQuery = subFollowing.Split('?');
            this.path = pathAndQuery[0];

            this.args = new Dictionary<string, string>();
            if (pathAndQuery.Length > 1)
            {
                var queryString = pathAndQuery[1];
                var argsInArray = queryString.Split('&');
                foreach (var arg in argsInArray)
                {
                    // Later duplicate keys overwrite earlier ones; only the value is unescaped,
                    // and any text after a second '=' is dropped.
                    var pair = arg.Split('=');
                    if (pair.Length > 1)
                    {
                        this.args[pair[0]] = WWW.UnEscapeURL(pair[1]);
                    }
                }
            }
        }
        else
        {
            // On this path, scheme, path and args remain null from the this() initialiser.
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
}
#endregion
