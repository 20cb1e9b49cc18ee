/*
 * Tests PDLineRelationDefineApp against a live database. xUnit builds a new instance for each
 * test, so the constructor empties the three tables and reseeds them each time: customer lines C1
 * and C2, lines L1 and L2, relation R1 (C1 to L1, enabled) and relation R2 (C1 to L2, disabled).
 * Writes made by one test are therefore gone before the next test runs. Results are compared as
 * sorted strings, so the order of the query's rows does not matter.
 */
using System.Collections;
using System.Data;
using System.Linq;
using ApServerProvider;
using Xunit;
using Status = ApServerProvider.RemotingProxy.RecordStatus;

namespace Com.Garravik.MES.App.Tests
{
    public class PDLineRelationDefineAppTests
    {
        private readonly PDLineRelationDefineApp _app;

        public PDLineRelationDefineAppTests()
        {
            RemotingProxy proxy = new RemotingProxy("Server=/run/mysqld/mysqld.sock;Protocol=Unix;User=root;Database=dbo");
            proxy.ExecuteNonQuery("delete from sys_cust_pdline; delete from sys_pdline; delete from g_pdline_relation;"
                + "insert into sys_cust_pdline values ('C1','Cust 1'),('C2','Cust 2');"
                + "insert into sys_pdline values ('L1','Line 1'),('L2','Line 2');"
                + "insert into g_pdline_relation values ('R1','C1','L1','Y'),('R2','C1','L2','N')", new Hashtable());
            _app = new PDLineRelationDefineApp(proxy);
        }

        private static string Rows(DataTable dt, params string[] columns)
        {
            return string.Join(";", dt.Rows.Cast<DataRow>().Select(r => string.Join(",", columns.Select(c => r[c]))).OrderBy(s => s));
        }

        /// <summary>
        /// Defaults to every status and no extra condition, and compares the joined names rather
        /// than the ids.
        /// </summary>
        private string Relations(Status status = Status.All, string aWhere = null)
        {
            return Rows(_app.GetQuery(aWhere, status), "guid", "cust_pdline_name", "pdline_name", "enabled");
        }

        /// <summary>
        /// The Enabled case passes an empty condition instead of null, so both forms are covered.
        /// </summary>
        [Theory]
        [InlineData(Status.All, null, "R1,Cust 1,Line 1,Y;R2,Cust 1,Line 2,N")]
        [InlineData(Status.Enabled, "", "R1,Cust 1,Line 1,Y")]
        [InlineData(Status.Disabled, null, "R2,Cust 1,Line 2,N")]
        [InlineData(Status.All, " and a.pdline_id = 'L2'", "R2,Cust 1,Line 2,N")]
        public void GetQuery_FiltersByStatusAndCondition(Status status, string aWhere, string expected)
        {
            Assert.Equal(expected, Relations(status, aWhere));
        }

        [Fact]
        public void ExistCustPDLineID_TellsLinkedFromUnlinked()
        {
            Assert.True(_app.ExistCustPDLineID("C1"));
            Assert.False(_app.ExistCustPDLineID("C2"));
        }

        [Fact]
        public void GetCustPDLineID_ListsCustomerLines()
        {
            Assert.Equal("C1,Cust 1;C2,Cust 2", Rows(_app.GetCustPDLineID(), "cust_pdline_id", "cust_pdline_name"));
        }

        [Fact]
        public void GetPDLineID_ListsLines()
        {
            Assert.Equal("L1,Line 1;L2,Line 2", Rows(_app.GetPDLineID(), "pdline_id", "pdline_name"));
        }

        [Fact]
        public void ChangeDetailStatus_DisablesAndEnables()
        {
            // The appended order by puts R1 first and R2 second, so disabling row 0 and enabling
            // row 1 swaps the seeded flags.
            DataTable dt = _app.GetQuery(" order by a.guid", Status.All);
            Assert.True(_app.ChangeDetailStatus(false, dt.Rows[0]));
            Assert.True(_app.ChangeDetailStatus(true, dt.Rows[1]));
            Assert.Equal("R1,Cust 1,Line 1,N;R2,Cust 1,Line 2,Y", Relations());
        }

        [Fact]
        public void DeleteDetail_DeletesOnceOnly()
        {
            // Only R1 is enabled in the seed, so this picks R1.
            DataRow r1 = _app.GetQuery(null, Status.Enabled).Rows[0];
            Assert.True(_app.DeleteDetail(r1));
            // Deleting the same row a second time is expected to report false once the row is
            // gone.
            Assert.False(_app.DeleteDetail(r1));
            Assert.Equal("R2,Cust 1,Line 2,N", Relations());
        }

        [Fact]
        public void UpdatePDLineRelation_ChangesExistingGuidOnly()
        {
            Assert.True(_app.UpdatePDLineRelation("C2", "L1", "R2"));
            // R9 matches no relation, so the call is expected to report false and change nothing.
            Assert.False(_app.UpdatePDLineRelation("C2", "L1", "R9"));
            Assert.Equal("R1,Cust 1,Line 1,Y;R2,Cust 2,Line 1,N", Relations());
        }
    }
}
