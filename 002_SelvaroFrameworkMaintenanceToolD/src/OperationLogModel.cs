using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Base of the table classes whose table is named after their model type
    /// (AbsDatabase&lt;OperationLogModel&gt;.TableName). Declared nowhere in the checkout.
    /// </summary>
    public abstract class AbsDatabase<T>
    {
        public static readonly string TableName = typeof(T).Name;
    }

    /// <summary>Rows handed to a table class in one call.</summary>
    public class DataBaseModelList<T> : List<T>
    {
    }

    /// <summary>One operation-log entry.</summary>
    public class OperationLogModel
    {
        public DateTime Date;
        public int Code;
        public int UnitAdrs;
        public int AttributeCode;
        public string AttributeName;
        public string Request;
        public string Responses;
        public string Comment;
    }
}
