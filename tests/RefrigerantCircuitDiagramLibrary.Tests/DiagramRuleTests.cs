using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RefrigerantCircuitDiagramLibrary.Tips;
using Xunit;

namespace RefrigerantCircuitDiagramLibrary.Tests
{
    /// <summary>
    /// The rules the diagram jobs rest on that load under Mono without WPF and need no hidden text:
    /// interlock AND/OR conditions, conversion-table rows merged and read by branch number, the tips
    /// table read from its XML, the comment header of a diagram file, and the GIF blocks the export writes.
    /// </summary>
    public class DiagramRuleTests
    {
        static OperationDataContainer Unit(OperationDataDictionary data) =>
            new OperationDataContainer(1, "IC", "model", "", false, data, null);

        static AND And(params InterlockConditionBase[] c) { var a = new AND(); a.Conditions.AddRange(c); return a; }
        static OR Or(params InterlockConditionBase[] c) { var o = new OR(); o.Conditions.AddRange(c); return o; }

        [Fact]
        public void InterlockConditionsCombineWithAndOr()
        {
            var unit = Unit(new OperationDataDictionary());
            // A single comparison never matches here: the unit lacks the reading (and the operators are hidden).
            var absent = new InterlockCondition { ItemNo = new ConvTableItemID("IC", 1, 17), ItemValue = "1" };

            Assert.True(And().IsMatch(unit));
            Assert.False(Or().IsMatch(unit));
            Assert.False(absent.IsMatch(unit));
            Assert.True(Or(absent, And()).IsMatch(unit));
            Assert.False(And(And(), absent).IsMatch(unit));
            Assert.False(And(Or(absent, And()), Or()).IsMatch(unit));
            Assert.True(((InterlockConditionBase)Or(absent, And(And(), Or(And()))).Clone()).IsMatch(unit));
        }

        [Fact]
        public void ConversionTablesMergeAndBranchNumbersPickTheItem()
        {
            Settings.IsJp = false;
            var a1 = new ConvTableItem(new ConvTableItemID("IC", 1, 5), "jp-a", "TH1");
            var a2 = new ConvTableItem(new ConvTableItemID("IC", 1, 6), "jp-b", "TH2");
            var b1 = new ConvTableItem(new ConvTableItemID("IC", 1, 5), "jp-c", "TH3");
            var b2 = new ConvTableItem(new ConvTableItemID("IC", 2, 1), "jp-d", "TH2");
            var merged = ConvTable.Merge(new ConvTable(new[] { a1, a2 }), new ConvTable(new[] { b1, b2 }));

            // The later table wins on an ID; items of one name are found from any of their IDs.
            Assert.Equal(new[] { b1, a2, b2 }, merged.Records.OrderBy(r => r.ID.TableNo).ThenBy(r => r.ID.ItemNo));
            Assert.Equal(new[] { a2, b2 }, merged.GetDupulicateItems(new ConvTableItemID("IC", 2, 1)));
            Assert.Empty(merged.GetDupulicateItems("TH1"));
            Assert.Equal(b2.ID, merged.CreateNameToIDDictionary(i => i.Label_Jp)["jp-d"]);

            // The unit's branch-number reading: 0 stands for branch 16; no reading, no branch.
            Func<string, OperationDataContainer> unitOfBranch = v => Unit(new OperationDataDictionary
            {
                [ConvTableItemID.MakeID_BranchNo("")] = new OperationData(ConvTableItemID.MakeID_BranchNo(""), "", v, v, true)
            });
            Func<string, int?> branch = v => ConvTableItem_BranchNo.getBranchNo(unitOfBranch(v));
            Assert.Equal(3, branch("3"));
            Assert.Equal(16, branch("0"));
            Assert.Null(branch("x"));
            Assert.Null(ConvTableItem_BranchNo.getBranchNo(Unit(new OperationDataDictionary())));

            // SV a/b/c of branch n are items 32+n, 48+n, 64+n; past branch 16 there is none.
            var rule = new ConvTableItem_BranchNo();
            Assert.Equal(35, rule.GetOperationDataID(new ConvTableItemID_SpecialCondition(eSpCondItems.BCBS_SVa), 3).ItemNo);
            Assert.Equal(64, rule.GetOperationDataID(new ConvTableItemID_SpecialCondition(eSpCondItems.BCBS_SVb_1), 16).ItemNo);
            Assert.Equal(65, rule.GetOperationDataID(new ConvTableItemID_SpecialCondition(eSpCondItems.BCBS_SVc), 1).ItemNo);
            Assert.Null(rule.GetOperationDataID(new ConvTableItemID_SpecialCondition(eSpCondItems.BCBS_SVa), 17));

            // VB3 and TH31 of the connected unit are read at item branch+1 of their own table, from the unit's
            // branch-number reading; branch 16 has no such item.
            var vb3 = new ConvTableItemID_SpecialCondition(eSpCondItems.HBHS_VB3_1);
            Assert.Equal(new ConvTableItemID(vb3.Attribute, vb3.TableNo, 4), rule.GetOperationDataID(vb3, unitOfBranch("3")));
            Assert.Equal(16, rule.GetOperationDataID(new ConvTableItemID_SpecialCondition(eSpCondItems.HBHS_TH31_1), unitOfBranch("15")).ItemNo);
            Assert.Null(rule.GetOperationDataID(vb3, unitOfBranch("0")));
        }

        [Fact]
        public void TipsTableIsReadFromItsXmlByHexItemNumber()
        {
            string file = Path.Combine(Path.GetTempPath(), "rcd-tips-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<ConvTable>"
                + "<Item ItemNo=\"10\"><Label_EA>TH1</Label_EA><Unit_EA>C</Unit_EA><Meaning_EA>inlet</Meaning_EA></Item>"
                + "<Item ItemNo=\"0x3\"><Label_EA>dropped</Label_EA></Item>"
                + "<Item ItemNo=\"A\"><Label_EA>first</Label_EA></Item><Item ItemNo=\"a\"><Label_EA>LEV1</Label_EA></Item>"
                + "</ConvTable>");
            try
            {
                TipsTable table = TipsTable.Load(file);
                Assert.Equal(new[] { "TH1", "C", "inlet" }, new[] { table[16].Label_en, table[16].Unit_en, table[16].Meaning_en });
                Assert.Equal("LEV1", table[10].Label_en);
                Assert.Null(table[3]);
                Assert.Null(TipsTable.Load(file + ".none"));

                // The table is still read while another program holds the file open for writing.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    Assert.Equal("LEV1", TipsTable.Load(file)[10].Label_en);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void TipsTableWithoutItemsLoadsAsAnEmptyTable()
        {
            string file = Path.Combine(Path.GetTempPath(), "rcd-tips-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<ConvTable></ConvTable>");
            try
            {
                Assert.Null(TipsTable.Load(file)[16]);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void DiagramCommentIsReadBackFromTheFileHeader()
        {
            string file = Path.Combine(Path.GetTempPath(), "rcd-diagram-" + Guid.NewGuid().ToString("N") + ".xaml");
            // The file as a diagram save writes it: the comment line, then the XAML.
            File.WriteAllText(file, "<!--Building A 2F outdoor units-->" + Environment.NewLine
                + "<rcCanvas xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Version=\"1\" />");
            try
            {
                Assert.Equal("Building A 2F outdoor units", Xaml.LoadHeader(file));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void GifBlocksAreReadAndWrittenBackWithTheFrameTiming()
        {
            // One 1x1 frame: header with a two-colour table, control extension, image, trailer.
            byte[] frame = { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 1, 0, 1, 0, 0x80, 0, 0, 0, 0, 0, 0xFF, 0xFF, 0xFF,
                0x21, 0xF9, 4, 0x01, 0, 0, 0, 0, 0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 0x01, 0, 0x3B };
            var gif = typeof(AnimatedGifFactory).Assembly.GetType("RefrigerantCircuitDiagramLibrary.Gif");
            Func<byte[], object> read = b => gif.GetMethod("FromBytes").Invoke(null, new object[] { b });
            Func<object, byte[]> write = g => ((IEnumerable<byte>)gif.GetMethod("ToBytes").Invoke(g, null)).ToArray();
            Func<object, List<object>> blocks = g => ((System.Collections.IEnumerable)gif.GetField("Blocks").GetValue(g)).Cast<object>().ToList();

            object parsed = read(frame);
            Assert.Equal(new[] { "GraphicControlExtensionBlock", "ImageBlock" }, blocks(parsed).Select(b => b.GetType().Name));
            Assert.Equal(frame, write(parsed));

            // The export's frame timing: disposal 2 (back to the background), a delay of 14/100 s.
            object control = blocks(parsed)[0];
            control.GetType().GetProperty("DisposalMethod").SetValue(control, 2);
            control.GetType().GetProperty("DelayTime").SetValue(control, (short)14);
            object back = blocks(read(write(parsed)))[0];
            Assert.Equal(2, back.GetType().GetProperty("DisposalMethod").GetValue(back));
            Assert.Equal((short)14, back.GetType().GetProperty("DelayTime").GetValue(back));
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(write(parsed))))
                Assert.Equal(1, image.Width);
        }
    }
}
