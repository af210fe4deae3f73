/*
 * A plain value pairing a UIUVRect with a Rect; assignment copies both.
 */
using UnityEngine;

public struct UITextureInfo
{
    public UIUVRect uvRect;
    public Rect rect;
}
