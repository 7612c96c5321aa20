/// <summary>
/// This structure defines some constants that are used in QCAR Unity
/// extension.
/// The current implementation supports building for Android and builds
/// QCARWrapper library to use by Unity for Android as a jar file.
/// </summary>
internal struct QCARMacros
{
    /// <summary>
    /// Library name used when calling into the native QCAR wrapper.
    /// </summary>
    public const string PLATFORM_DLL = "QCARWrapper";
}
