/*
 * Plain struct holding two strings named image and href.
 */
using UnityEngine;
using ProtocolBuffers;
using SLua;

public struct HeaderBannerData
{
    public string image;
    public string href;
}
