/*
 * Holds public static build settings: company and product names, bundle identifier, a version
 * string and an integer version code.
 */
using UnityEngine;
using UnityEditor;
using UnityEditor.Callbacks;
using UnityEditor.iOS.Xcode;

public class SuperConfigurator
{
    public static string COMPANY_NAME = "Pelmelix Games";
    public static string PRODUCT_NAME = "Cricket World Real Series";
    public static string BUNDLE_IDENTIFIER = "com.pelmelixgames.cricketworldrealseries";

    public static string BUNDLE_VERSION = "1.0";
    public static int BUNDLE_VERSION_CODE = 1;
}
