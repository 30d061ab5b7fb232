// Stand-in for the Android native plug-in's AndroidNativeUtility and AN_PackageCheckResult (not served by any registry):
// the package check answers at once from InstalledPackages, a list of the device's installed packages
// that is empty unless a test adds one.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNativeUtility : Singleton<AndroidNativeUtility>
{
    public static readonly List<string> InstalledPackages = new List<string>();

    public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

    public void CheckIsPackageInstalled(string packageName)
    {
        bool installed = InstalledPackages.Contains(packageName);
        Debug.Log("Android: package " + packageName + (installed ? " is installed" : " is not installed"));
        if (OnPackageCheckResult != null)
        {
            OnPackageCheckResult(new AN_PackageCheckResult(packageName, installed));
        }
    }
}

public class AN_PackageCheckResult : Result
{
    public AN_PackageCheckResult(string packageName, bool installed)
        : base(installed, packageName)
    {
        PackageName = packageName;
    }

    public string PackageName { get; private set; }
}
