// Stand-in for the runtime that the obfuscator carried into the protected build: its start-up
// hooks and the table that hides the program's own strings. That runtime can't be had. The hooks
// have nothing to prepare here; the table decodes nothing and names each string by its id.
namespace OcrLauncher
{
    static class Bootstrapper
    {
        internal static void kLjw4iIsCLsZtxc4lksN0j()
        {
        }
    }

    static class RuntimeInitializer
    {
        internal static void hUUy6m3zVJMQU()
        {
        }
    }

    static class StringTable
    {
        internal static string vJJcEuMLy(int id)
        {
            return "string " + id;
        }
    }
}
