using System;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Marker for members, parameters and delegates that must not be null; it has no effect at
    /// runtime.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Field |
        AttributeTargets.Property |
        AttributeTargets.Method |
        AttributeTargets.Parameter |
        AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
