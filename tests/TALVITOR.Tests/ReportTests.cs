using TALVITOR.Report;
using Xunit;

namespace TALVITOR.Tests
{
    public class ReportTests
    {
        [Fact]
        public void LongTableRepeatsHeaderAndSumsEachPage()
        {
            CLPrintingSystem ps = CLPrintingSystem.DefaultPrintingSystem;
            RenderTable t = new RenderTable(101, 2);
            t.FixRowsCount = 1;
            t.RowHeight = 30;
            t.NeedSum = true;
            t.NeedPageSum = true;
            t[0, 0].Text = "名称";
            t[0, 1].Text = "数量";
            t.Cols[0].Width = 200;
            t.Cols[1].Width = 100;
            t.Cols[1].SumType = SumTypeEnum.Sum;
            for (int r = 1; r <= 100; r++)
            {
                t[r, 0].Text = "item" + r;
                t[r, 1].Text = r.ToString();
            }
            ps.RenderTitle("title", t.Width);
            ps.RenderTable(t);

            // A4 portrait less 0.5 inch margins holds 31 or 32 rows of 30 a page.
            Assert.Equal(4, ps.CreatePages());
            int sum = 0;
            foreach (ReportPage page in ps.Pages)
            {
                Assert.Contains(page.Cells, c => c.Text == "数量");
                ReportCell caption = page.Cells.Find(c => c.Text == "本页合计");
                sum += int.Parse(page.Cells.Find(c => c.Bounds.Y == caption.Bounds.Y && c.Bounds.X == 200).Text);
            }
            Assert.Equal(5050, sum);
            ReportCell total = ps.Pages[3].Cells.Find(c => c.Text == "合计");
            Assert.Equal("5050", ps.Pages[3].Cells.Find(c => c.Bounds.Y == total.Bounds.Y && c.Bounds.X == 200).Text);
        }

        [Fact]
        public void WideTableShrinksToPaperAndPercentWidthsSplitIt()
        {
            CLPrintingSystem ps = CLPrintingSystem.DefaultPrintingSystem;
            RenderTable t = new RenderTable(1, 2);
            t.IsPercentWidth = true;
            t.Width = 1454;
            t.Cols[0].PercentWidth = 25;
            t.Cols[1].PercentWidth = 75;
            t[0, 0].Text = "a";
            t[0, 1].Text = "b";
            ps.RenderTable(t);

            Assert.Equal(1, ps.CreatePages());
            Assert.Equal(0.5f, ps.Pages[0].Scale);
            Assert.Equal(1090.5f, ps.Pages[0].Cells.Find(c => c.Text == "b").Bounds.Width);
        }
    }
}
