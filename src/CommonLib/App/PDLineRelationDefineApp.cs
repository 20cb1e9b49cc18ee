/*
 * Reads and changes rows of g_pdline_relation, which pair a customer production line id with a
 * production line id, through the remoting proxy given to the constructor. Queries build SQL text
 * and pass it to GetDataTable or GetScalar. Changes pass named parameters in a Hashtable to
 * ExecuteNonQuery and report success when at least one row was affected. Rows are addressed by
 * their guid column, taken from a DataRow or passed in directly.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using ApServerProvider;

namespace Com.Garravik.MES.App
{
    public class PDLineRelationDefineApp : BaseApp
    {
        public PDLineRelationDefineApp(RemotingProxy remotingProxy) 
            : base(remotingProxy)
        {
            // The table and key names are stored on the base class; guid is also the key that
            // every update and delete below filters on.
            this.TABLE_NAME = "g_pdline_relation";
            this.PK_NAME = "guid";
        }

        /// <summary>
        /// 查询方法。
        /// </summary>
        /// <param name="aWhere"></param>
        /// <returns></returns>
        public DataTable GetQuery(string aWhere, RemotingProxy.RecordStatus status)
        {
            StringBuilder sbSQL = new StringBuilder(1024);
            sbSQL.Append("SELECT  b.cust_pdline_name , ");
            sbSQL.Append("        c.pdline_name , ");
            sbSQL.Append("        a.* ");
            sbSQL.Append("FROM    dbo.g_pdline_relation a ");
            sbSQL.Append("        LEFT JOIN dbo.sys_cust_pdline b ON a.cust_pdline_id = b.cust_pdline_id ");
            // The status text is prefixed with the alias "a.", so it must name a column of
            // g_pdline_relation. The two LEFT JOINs keep relation rows whose customer line or line
            // has no match, with null names.
            sbSQL.Append("        LEFT JOIN dbo.sys_pdline c ON a.pdline_id = c.pdline_id  where a." + _remotingProxy.GetStatusString(status));
            if (!String.IsNullOrEmpty(aWhere))
            {
                // aWhere is appended directly after the status condition, so it must begin with
                // its own connector and space, such as " and ...".
                sbSQL.Append(aWhere);
            }
            return _remotingProxy.GetDataTable(sbSQL.ToString());
        }

        /// <summary>
        /// 检测客户生产线ID
        /// </summary>
        /// <param name="aCustPDLineID"></param>
        /// <returns></returns>
        public bool ExistCustPDLineID(string aCustPDLineID)
        {
            StringBuilder sbSQL = new StringBuilder(1024);
            sbSQL.Append("select * from g_pdline_relation where cust_pdline_id=@cust_pdline_id ");
            Hashtable htParameter = new Hashtable();
            htParameter.Add("@cust_pdline_id",aCustPDLineID);
            // Returns true whenever GetScalar yields a non-null value for any row with this
            // customer line id.
            object o = _remotingProxy.GetScalar(sbSQL.ToString(), htParameter);
            if (o == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 获取客户生产线
        /// </summary>
        /// <returns></returns>
        public DataTable GetCustPDLineID()
        {
            StringBuilder sbSQL = new StringBuilder(1024);
            sbSQL.Append("select * from sys_cust_pdline");
            return _remotingProxy.GetDataTable(sbSQL.ToString());
        }

        /// <summary>
        /// 获取生产线
        /// </summary>
        /// <returns></returns>
        public DataTable GetPDLineID()
        {
            StringBuilder sbSQL = new StringBuilder(1024);
            sbSQL.Append(" select * from sys_pdline ");
            return _remotingProxy.GetDataTable(sbSQL.ToString());
        }

        /// <summary>
        /// 单条记录改变状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool ChangeDetailStatus(bool status, DataRow dr)
        {
            // The row must have a guid column; its text form is what the update matches against.
            String guid = dr["guid"].ToString();
            string enable_string = String.Empty;
            string strSQL = "update dbo.g_pdline_relation set enabled=@status where guid=@guid";
            // true is stored as "Y" and false as "N" in the enabled column.
            if (status)
            {
                enable_string = "Y";
            }
            else
            {
                enable_string = "N";
            }
            Hashtable htParameter = new Hashtable();
            htParameter.Add("@status", enable_string);
            htParameter.Add("@guid", guid);
            // Returns false when no row has this guid.
            return _remotingProxy.ExecuteNonQuery(strSQL, htParameter) > 0;
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool DeleteDetail(DataRow dr)
        {
            // Deletes every row with this guid; the result is false if none existed.
            string guid = dr["guid"].ToString();
            string strSQL = "delete from g_pdline_relation where guid = @guid";
            Hashtable htParameter = new Hashtable();
            htParameter.Add("@guid", guid);
            return _remotingProxy.ExecuteNonQuery(strSQL, htParameter) > 0;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="custPDLineID"></param>
        /// <param name="pdLineID"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool UpdatePDLineRelation(string custPDLineID, string pdLineID, string guid)
        {
            // Only the two line ids are changed; enabled and other columns keep their values.
            string strSQL = "update g_pdline_relation set cust_pdline_id=@cust_pdline_id,pdline_id=@pdline_id where guid=@guid";
            Hashtable htParameter = new Hashtable();
            htParameter.Add("@guid", guid);
            htParameter.Add("@cust_pdline_id", custPDLineID);
            htParameter.Add("@pdline_id", pdLineID);
            return _remotingProxy.ExecuteNonQuery(strSQL, htParameter) > 0;
        }
    }
}
