/*
 * Seeds customer lines, production lines and their relations through the proxy, then drives
 * PDLineRelationDefineApp through filtered queries, lookups, a disable and enable round trip, a
 * reassignment and a delete, printing each result. The seed uses replace rather than insert.
 */
#:project ../src/CommonLib/CommonLib.csproj
using System.Collections;
using System.Data;
using ApServerProvider;
using Com.Garravik.MES.App;
using Status = ApServerProvider.RemotingProxy.RecordStatus;

// The first command-line argument, if given, replaces the default local MariaDB connection over a
// Unix socket.
RemotingProxy proxy = new RemotingProxy(args.Length > 0 ? args[0] : "Server=/run/mysqld/mysqld.sock;Protocol=Unix;User=root;Database=dbo");
PDLineRelationDefineApp app = new PDLineRelationDefineApp(proxy);
proxy.ExecuteNonQuery("replace into sys_cust_pdline values ('C1','Cust 1'),('C2','Cust 2');"
    + "replace into sys_pdline values ('L1','Line 1'),('L2','Line 2');"
    + "replace into g_pdline_relation values ('R1','C1','L1','Y'),('R2','C1','L2','N')", new Hashtable());

Show("All", app.GetQuery(null, Status.All));
Show("Enabled", app.GetQuery(null, Status.Enabled));
Show("On L2", app.GetQuery(" and a.pdline_id = 'L2'", Status.All));
Console.WriteLine("C1 linked: " + app.ExistCustPDLineID("C1") + ", C2 linked: " + app.ExistCustPDLineID("C2"));
Show("Customer lines", app.GetCustPDLineID());
Show("Lines", app.GetPDLineID());
// r1 is read once and reused for the disable, enable and delete calls below, so it keeps the
// values it had when it was read.
DataRow r1 = app.GetQuery(" and a.guid = 'R1'", Status.All).Rows[0];
Console.WriteLine("Disable R1: " + app.ChangeDetailStatus(false, r1));
Show("Disabled", app.GetQuery(null, Status.Disabled));
Console.WriteLine("Enable R1: " + app.ChangeDetailStatus(true, r1));
Console.WriteLine("R2 to C2, L1: " + app.UpdatePDLineRelation("C2", "L1", "R2"));
Console.WriteLine("Delete R1: " + app.DeleteDetail(r1));
Show("All", app.GetQuery(null, Status.All));

void Show(string title, DataTable table)
{
    // Each row's values are joined with commas and rows with "; ", for example "R1,C1,L1,Y;
    // R2,...".
    Console.WriteLine(title + ": " + string.Join("; ", table.Rows.Cast<DataRow>().Select(row => string.Join(",", row.ItemArray))));
}
