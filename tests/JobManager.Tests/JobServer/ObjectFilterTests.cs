/*
 * Tests for object filtering. A wildcard object list is turned into the line format of SQL LIKE
 * conditions, stored filters are read back from a ring buffer folder, and selected object groups
 * are passed to the object query as lists. The ring buffer test writes its files inside a
 * temporary JobServerRoot, which deletes the tree on dispose.
 */
using System;
using System.IO;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ObjectFiltering;
using VALSALOR.PlmJobManager.JobServer.ObjectGrouping;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.JobServer
{
    [Collection("JobServer")]
    public class ObjectFilterTests
    {
        [Fact]
        public void AnObjectListWithWildcardsBecomesLikeLinesAndPlainValues()
        {
            // The blank entry gives no line. In 4711* the * becomes %. In AB?_1 the ? becomes _
            // and the literal underscore is escaped with a backslash, so that line gets the
            // LIKE-ESCAPE prefix. 0815_A has no wildcard and stays a plain value. Every line ends
            // with \n.
            string filter = ObjectFilterWildcardConversion_cls.ObjectListToWildcardString(new[] { "4711*", " ", "0815_A", "AB?_1" });

            Assert.Equal("<LIKE>4711%\n0815_A\n<LIKE-ESCAPE:\\>AB_\\_1\n", filter);
        }

        [Fact]
        public void AStoredFilterIsReadBackFromTheRingBuffer()
        {
            using (var root = new JobServerRoot())
            {
                var conditions = new ObjectFilterConditions();
                conditions.ObjectSelection = "4711*\n0815_A";
                conditions.ProcessState = "D.ERR";
                var ringbuffer_DP = Directory.CreateDirectory(root.Path_DPNE("ObjectsFilter")).FullName;
                File.WriteAllText(Path.Combine(ringbuffer_DP, "01.jsObjectsFilter"), JF_Tools.ObjectToXml(new ObjectFilterStore { ObjectFilterConditions = conditions }));
                // This second file holds text that is not a serialized filter.
                File.WriteAllText(Path.Combine(ringbuffer_DP, "02.jsObjectsFilter"), "not a filter");

                var stored = new StoredObjectFilterCollection(root.Path_DPNE(), "*.jsObjectsFilter", ringbuffer_DP, "*.jsObjectsFilter").FilterCollection;

                // The collection holds exactly two entries: a null first slot, and the stored
                // filter, labelled Recent 00, built from its process state and object selection.
                Assert.Null(stored[0]);
                var recent = stored[1];
                Assert.Equal(2, stored.Count);
                Assert.StartsWith("Recent 00: PS=D.ERR; O.Sel=4711*", recent.ToString());
                // On reading back, the \n line breaks of the selection become \r\n. SelectTopN,
                // which the test never sets, reads as 100.
                Assert.Equal("4711*\r\n0815_A", recent.ObjectFilterConditions.ObjectSelection);
                Assert.Equal("D.ERR", recent.ObjectFilterConditions.ProcessState);
                Assert.Equal(100, recent.ObjectFilterConditions.SelectTopN);
            }
        }

        [Fact]
        public void TheSelectedObjectGroupsGoToTheObjectQueryAsAQuotedIdList()
        {
            var first = new ObjectGroup(new Guid("11111111-2222-3333-4444-555555555555")) { Key = " G1 " };
            var second = new ObjectGroup(new Guid("aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee")) { Key = "G2" };

            var filter = new ObjectsFilter_cls("DS", "", "", "", 10, "ProcStateCol03", new[] { first, second }, "", "", "", "", "*");

            // Group GUIDs are single-quoted and comma-joined for an SQL list. Keys are trimmed, so
            // " G1 " becomes G1. A null group list gives an empty GUID list.
            Assert.Equal("'11111111-2222-3333-4444-555555555555','aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee'", filter.ObjectGroupsSelected_SqlGuidList);
            Assert.Equal("G1,G2", filter.ObjectGroupsSelected_KeyList);
            Assert.Equal("", new ObjectsFilter_cls("DS", "", "", "", 10, "", null, "", "", "", "", "").ObjectGroupsSelected_SqlGuidList);
        }
    }
}
