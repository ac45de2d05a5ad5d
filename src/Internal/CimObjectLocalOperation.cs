/*
 * Names local operations on a CIM object; Unknown is zero, the default.
 */
namespace BraneLia.CimLib.Common
{
    internal enum CimObjectLocalOperation
    {
        Unknown = 0,
        Modified,
        IdSet
    }
}
