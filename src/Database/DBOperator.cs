using System;
using System.Data;
using System.Collections.Generic;

namespace Cylatra.Database
{
    /// <summary>
    /// 数据库操作基类
    /// </summary>
    public abstract class DBOperator
    {
        /// <summary>
        /// 当前使用的数据库连接
        /// </summary>
        public abstract IDbConnection Connection { get; set; }
        /// <summary>
        /// 最后一次失败的错误信息
        /// </summary>
        public abstract string Error { get; }

        #region 打开,关闭，提交
        /// <summary>
        /// 打开链接
        /// </summary>
        public abstract void Open();
        /// <summary>
        /// 关闭数据库
        /// </summary>
        public abstract void Close();
        /// <summary>
        /// 开始一个事务操作
        /// </summary>
        public abstract void BeginTrans();
        /// <summary>
        /// 提交事务（所有）
        /// </summary>
        public abstract void CommitTrans();
        /// <summary>
        /// 回滚事务,取消所有
        /// </summary>
        public abstract void RollbackTrans();
        #endregion

        #region 执行普通语句
        /// <summary>
        /// 执行语句，返回受影响的行数，失败返回-1。
        /// </summary>
        public abstract int ExeSql(string sql);
        /// <summary>
        /// 执行插入语句，返回新记录的标识，失败返回-1。
        /// </summary>
        public abstract int ExeSqlIdentity(string sql);
        /// <summary>
        /// 执行语句，成功返回null，失败返回错误信息。
        /// </summary>
        public abstract string ExeQuery(string sql);
        /// <summary>
        /// 执行sql查询返回查询的首行首列
        /// </summary>
        public abstract string ExeSqlScalar(string sql);
        /// <summary>
        /// 返回第一个DataTable对象。
        /// </summary>
        public abstract DataTable GetDataTable(string sql);
        #endregion

        #region 执行存储过程
        /// <summary>
        /// 执行存储过程，返回受影响的行数，失败返回-1。
        /// </summary>
        public abstract int ExeProcedure(string p_ProcedureName, IDataParameter[] p_SqlParameterArray);
        /// <summary>
        /// 执行存储过程，返回指定表的数据。
        /// </summary>
        public abstract DataTable ExeProcedureGetRecords(string p_ProcedureName, IDataParameter[] p_SqlParameterArray, int p_TableIndex);
        /// <summary>
        /// 执行存储过程，返回所有表的数据。
        /// </summary>
        public abstract DataSet ExeProcedureGetRecords(string p_ProcedureName, IDataParameter[] p_SqlParameterArray);
        #endregion

        #region 表结构
        /// <summary>
        /// 获取表字段数据
        /// </summary>
        public abstract List<string> GetSchemaField(string table);
        /// <summary>
        /// 获取表名
        /// </summary>
        public abstract List<string> GetSchemaTable();
        #endregion
    }
}
