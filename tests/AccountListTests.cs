using System.IO;
using System.Windows.Forms;
using Xunit;
using static assistant.Tests.Harness;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace assistant.Tests
{
    public class AccountListTests
    {
        [Fact]
        public void RefreshReadsAccountFiles()
        {
            fmAssistant form = Start("[AssSet]\naccCount=1\n[AssAccount]\n0=c_1.stc|True\n",
                "c_1.stc", Account("丙", "S1", "C"),
                "a_1.stc", Account("甲", "B-S2", "B", "[memo]\nmemo=大号\n"),
                "b_1.stc", Account("乙", "S9", "A"),
                "_1.stc", Account("无", "S1", "A"),
                "plain.stc", Account("无", "S1", "A"));
            try
            {
                Assert.Equal(new[] { "丙", "乙", "甲" }, Names(form));
                Assert.Equal("C-S1", Cell(form, 0, 9));
                Assert.Equal("B-S2", Cell(form, 2, 9));
                Assert.Equal("大号", Cell(form, 2, 10));
                Assert.Equal("a_1.stc", Cell(form, 2, 11));
                Assert.True(List(form).Items[0].Checked);
                Assert.False(List(form).Items[1].Checked);
                Assert.Equal("运行中/总数： 0/3", Get<ToolStripStatusLabel>(form, "lbCount").Text);
            }
            finally
            {
                Stop(form);
            }
        }
    }
}
