using System;

namespace FenroTia.HelperClasses.Annotations
{
    /// <summary>
    /// Marks a member that is used implicitly (bound or subscribed by a view), so it is not reported as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
