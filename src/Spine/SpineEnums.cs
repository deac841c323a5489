/*
 * Setting enums for the skeleton runtime, covering blending, mix direction and pose, path
 * positioning, rotation and spacing, texture wrapping, and how bones inherit transforms.
 */
using System;

namespace Spine
{
    public enum BlendMode
    {
        Normal,
        Additive,
        Multiply,
        Screen
    }

    public enum MixDirection
    {
        In,
        Out
    }

    public enum MixPose
    {
        Setup,
        Current,
        CurrentLayered
    }

    public enum PositionMode
    {
        Fixed,
        Percent
    }

    public enum RotateMode
    {
        Tangent,
        Chain,
        ChainScale
    }

    public enum SpacingMode
    {
        Length,
        Fixed,
        Percent
    }

    public enum TextureWrap
    {
        MirroredRepeat,
        ClampToEdge,
        Repeat
    }

    [Flags]
    public enum TransformMode
    {
        Normal = 0,
        /// <summary>
        /// OnlyTranslation is 7, which is 1 | 2 | 4. NoScaleOrReflection is 6, which is 2 | 4. Bit
        /// 4 therefore has no member of its own.
        /// </summary>
        OnlyTranslation = 7,
        NoRotationOrReflection = 1,
        NoScale = 2,
        NoScaleOrReflection = 6
    }
}
