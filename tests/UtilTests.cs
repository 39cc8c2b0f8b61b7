/*
 * Tests StringUtil's version comparison, its parsing that yields zero for bad text, and its URL
 * encoding. Also tests IOUtil writes, which create missing folders and report failure as a
 * non-empty string instead of throwing.
 */
using System.IO;
using Xunit;

public class UtilTests
{
    [Fact]
    public void CompareVersionComparesNumbersInTurn()
    {
        Assert.Equal(-1, StringUtil.CompareVersion("1.2.3", "1.2.4"));
        Assert.Equal(0, StringUtil.CompareVersion("2.0", "2.0"));
        // A longer version with an extra non-zero part ranks higher.
        Assert.Equal(1, StringUtil.CompareVersion("2.0.1", "2.0"));
    }

    [Fact]
    public void StrConversionsGiveZeroForBadText()
    {
        Assert.Equal(0, StringUtil.Str2Int("abc"));
        Assert.Equal(0L, StringUtil.Str2Long("12x"));
        Assert.Equal(0f, StringUtil.Str2Float(""));
        Assert.Equal(1234567890123L, StringUtil.Str2Long("1234567890123"));
        Assert.Equal(1.5f, StringUtil.Str2Float("1.5"));
        // Spaces and slashes are percent-encoded, and non-ASCII text goes out as its UTF-8 bytes.
        Assert.Equal("a%20b%2F%E4%B8%AD", StringUtil.URLEncode("a b/中"));
    }

    [Fact]
    public void WritesCreateTheFolderOrReturnTheError()
    {
        string dir = LuaHelperTests.TempDir();
        string file = Path.Combine(dir, "a", "b.txt");
        Assert.Equal("", IOUtil.WriteAllText(file, "hi"));
        Assert.Equal("hi", IOUtil.ReadAllText(file));
        // Writing beneath a path that is a file fails, and the error text is returned.
        Assert.NotEqual("", IOUtil.WriteAllBytes(Path.Combine(file, "c.bin"), new byte[1]));
        IOUtil.DeleteDirectory(dir, true);
    }
}
