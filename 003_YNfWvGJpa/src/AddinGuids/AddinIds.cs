/*
 * Holds two fixed GUID values as static readonly fields, created once when the class is first
 * used.
 */
using System;

namespace AddinGuids
{
    internal class AddinIds
    {
        public static readonly Guid EditorUiGuid = new Guid("{52692960-56BC-4989-B5D3-94C47A513E8D}");

        public static readonly Guid AddinUiGuid = new Guid("{316F4DE6-3CA4-4f0d-B003-962D28F65238}");
    }
}
