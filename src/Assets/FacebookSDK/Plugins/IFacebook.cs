using System;

namespace Facebook.Unity
{
    using UnityEngine;

    /// <summary>
    /// Http methods.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// Members take the values 0, 1 and 2 in this order, so reordering changes the integer each
        /// name maps to.
        /// </summary>
        GET,
        POST,
        DELETE,
    }

    /// <summary>
    /// Delegate InitDelegate
    /// </summary>
    public delegate void InitDelegate();

    /// <summary>
    /// Delegate HideUnityDelegate
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>
    /// Delegate FacebookDelegate
    /// Used for all Facebook calls
    /// </summary>
    /// <param name="result">Result.</param>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// Facebook unity platform.
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// Unknown is first, so it is zero and the default of any unset field of this type; keep it
        /// first when adding platforms.
        /// </summary>
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,
    }

    /// <summary>
    /// Open graph action type.
    /// </summary>
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN,
    }

    /// <summary>
    /// Share dialog mode.
    /// </summary>
    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED,
    }
}
