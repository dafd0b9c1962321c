/*
 * Compile-time host and base-path constants for each console platform; every host constant has the
 * same value, and only the base paths differ between platforms.
 */
using UnityEngine;

public class BaseUrl
{
    // base url
    public const string PS3_HOST = "http://mgstpp-app.example";
    public const string PS3_BASE_URL = "mgsgz";
    public const string X360_HOST = "http://mgstpp-app.example";
    public const string X360_BASE_URL = "mgsgz";
    public const string XONE_HOST = "http://mgstpp-app.example";
    public const string XONE_BASE_URL = "mgsgz_ngp";
    public const string PS4_HOST = "http://mgstpp-app.example";
    public const string PS4_BASE_URL_TPP = "mgstpp_data";
}
