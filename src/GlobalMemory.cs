namespace GlobalParams
{
    /// <summary>
    /// Settings shared by the whole program; Launcher records the program's paths here.
    /// </summary>
    public static class GlobalMemory
    {
        public static string AppStartFile;
        public static string AppData;
    }
}
