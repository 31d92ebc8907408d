/*
 * Checks IniFile reads and writes on temporary files: reads fall back to a default, names match
 * regardless of case, and writes add, replace or remove entries.
 */
using System.IO;
using Xunit;

namespace assistant.Tests
{
    public class IniFileTests
    {
        /// <summary>
        /// GetTempFileName creates an empty file. For null it is deleted, so IniFile starts from a
        /// missing path.
        /// </summary>
        private static IniFile NewFile(string text)
        {
            string path = Path.GetTempFileName();
            if (text == null) File.Delete(path);
            else File.WriteAllText(path, text);
            return new IniFile(path);
        }

        [Fact]
        public void MissingFileSectionOrKeyReadsAsTheDefault()
        {
            Assert.Equal("", NewFile(null).Read("login", "name"));
            Assert.Equal("50", NewFile(null).Read("AssWin", "top", "50"));
            IniFile ini = NewFile("[login]\nname = 张三 \n[memo]\n");
            // Section and key match regardless of case, and the spaces around the value are
            // trimmed.
            Assert.Equal("张三", ini.Read("LOGIN", "Name"));
            Assert.Equal("x", ini.Read("login", "sname", "x"));
            // A missing key and a missing section both give the default.
            Assert.Equal("x", ini.Read("role", "name", "x"));
        }

        [Fact]
        public void WriteCreatesWhatIsMissingAndReplacesWhatIsThere()
        {
            IniFile ini = NewFile(null);
            ini.Write("AssSet", "hide", "True");
            ini.Write("AssWin", "left", "10");
            ini.Write("AssSet", "bind", "1");
            // Differently cased names hit the same entry, so the value is replaced rather than
            // added twice.
            ini.Write("assset", "HIDE", "False");
            Assert.Equal("False", ini.Read("AssSet", "hide"));
            Assert.Equal("1", ini.Read("AssSet", "bind"));
            Assert.Equal("10", ini.Read("AssWin", "left"));
        }

        [Fact]
        public void NullValueRemovesTheKeyAndNullKeyTheSection()
        {
            IniFile ini = NewFile("[AssAccount]\n0=a_1.stc|True\n1=b_1.stc|False\n\n[memo]\nmemo=大号\n");
            ini.Write("AssAccount", "0", null);
            Assert.Equal("", ini.Read("AssAccount", "0"));
            Assert.Equal("b_1.stc|False", ini.Read("AssAccount", "1"));
            ini.Write("AssAccount", null, null);
            Assert.Equal("", ini.Read("AssAccount", "1"));
            Assert.Equal("大号", ini.Read("memo", "memo"));
            // Writing into a removed section creates it again.
            ini.Write("AssAccount", "0", "c_1.stc|True");
            Assert.Equal("c_1.stc|True", ini.Read("AssAccount", "0"));
        }
    }
}
