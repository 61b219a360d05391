// Stand-ins for two small outside libraries (not their code). See README.md.
namespace ir.myteam.plugin
{
    /// <summary>An ad SDK: a stand-in that does nothing.</summary>
    public static class adsdk
    {
        public static void init(string key, bool testMode, bool showLog) { }
    }
}

namespace ArabicSupport
{
    /// <summary>Arabic text shaping, which no served package does: the text is returned as given.</summary>
    public static class ArabicFixer
    {
        public static string Fix(string text, bool showTashkeel) => text;
    }
}
