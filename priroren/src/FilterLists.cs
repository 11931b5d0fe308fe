/*
 * Declares shared static tables mapping strings to integers, named as allow, deny, block and
 * related lists, that any code in the same assembly can read or replace. Nothing here creates,
 * fills or guards them, so their contents depend on whichever code assigns them.
 */
using System.Collections.Generic;

/// <summary>
/// Every member is static, so all callers share one copy of each table.
/// </summary>
internal class FilterLists
{
    /// <summary>
    /// Until assigned, this and every other field here holds null, the default for static reference
    /// fields, so a key lookup before assignment throws a NullReferenceException.
    /// </summary>
    internal static Dictionary<string, int> allowedExtensions;

    internal static Dictionary<string, int> deniedExtensions;

    internal static Dictionary<string, int> deniedExtensions2;

    internal static Dictionary<string, int> allowedExtensions2;

    internal static Dictionary<string, int> denyLargeFileSize2;

    internal static Dictionary<string, int> blackList;

    internal static Dictionary<string, int> denyLargeFileSize;

    internal static Dictionary<string, int> denyExtSet;

    internal static Dictionary<string, int> allowExtSet;

    internal static Dictionary<string, int> denyExtDir;

    internal static Dictionary<string, int> allowExtDir;

    internal static Dictionary<string, int> denyLargeImageDimension;

    internal static Dictionary<string, int> denyLargeImageDimension2;

    internal static Dictionary<string, int> allowExtFile;

    internal static Dictionary<string, int> sessionList;

    internal static Dictionary<string, int> denyExtFile;

    internal static Dictionary<string, int> blockExtSet;

    internal static Dictionary<string, int> blockExtDir;

    internal static Dictionary<string, int> virusScannerList;

    internal static Dictionary<string, int> externalScannerList;

    internal static Dictionary<string, int> scanScriptFileList;

    internal static Dictionary<string, int> blockedScriptFileList;

    internal static Dictionary<string, int> counterList;

    internal static Dictionary<string, int> allowedScriptExtensions;

    internal static Dictionary<string, int> allowedScriptExtensionsWithinPostDataExst;

    internal static Dictionary<string, int> allowScriptExtSet;

    internal static Dictionary<string, int> allowedSubmitForms;

    internal static Dictionary<string, int> blockedSubmitForms;

    internal static Dictionary<string, int> blockedSubmitFormsExactMatch;

    internal static Dictionary<string, int> blockedScriptUserIPsExactMatch;

    internal static Dictionary<string, int> blockedScriptUserIPs;

    internal static Dictionary<string, int> blockExtFile;

    internal static Dictionary<string, int> allowedSubmitFormsExactMatch;

    internal static Dictionary<string, int> allowedScriptUserIPs;

    internal static Dictionary<string, int> allowedScriptUserIPsExactMatch;

    /// <summary>
    /// Dictionary allows concurrent reads, but a write during any read needs outside locking, which
    /// this class does not provide.
    /// </summary>
    internal static Dictionary<string, int> blockedScriptExtensions;
}
