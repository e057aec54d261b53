using System;
using System.Collections;
using System.Data;
using System.Data.OracleClient;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// Keeps the parameter sets of stored procedures, read once per connection string and
    /// procedure from the database; callers get copies they may fill.
    /// </summary>
    public sealed class OracleHelperParameterCache
    {
        private static Hashtable paramCache = Hashtable.Synchronized(new Hashtable());

        private OracleHelperParameterCache()
        {
        }

        private static OracleParameter[] DiscoverSpParameterSet(string connectionString, string spName)
        {
            using (OracleConnection connection = new OracleConnection(connectionString))
            using (OracleCommand command = new OracleCommand(spName, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                connection.Open();
                OracleCommandBuilder.DeriveParameters(command);
                OracleParameter[] discoveredParameters = new OracleParameter[command.Parameters.Count];
                command.Parameters.CopyTo(discoveredParameters, 0);
                command.Parameters.Clear();
                return discoveredParameters;
            }
        }

        private static OracleParameter[] CloneParameters(OracleParameter[] originalParameters)
        {
            OracleParameter[] clonedParameters = new OracleParameter[originalParameters.Length];
            for (int i = 0; i < originalParameters.Length; i++)
            {
                clonedParameters[i] = (OracleParameter)((ICloneable)originalParameters[i]).Clone();
            }
            return clonedParameters;
        }

        /// <summary>
        /// 获取存储过程的参数集
        /// </summary>
        public static OracleParameter[] GetSpParameterSet(string connectionString, string spName)
        {
            if (connectionString == null || connectionString.Length == 0)
                throw new ArgumentNullException("connectionString");
            if (spName == null || spName.Length == 0)
                throw new ArgumentNullException("spName");
            string hashKey = connectionString + ":" + spName;
            OracleParameter[] cachedParameters = paramCache[hashKey] as OracleParameter[];
            if (cachedParameters == null)
            {
                cachedParameters = DiscoverSpParameterSet(connectionString, spName);
                paramCache[hashKey] = cachedParameters;
            }
            return CloneParameters(cachedParameters);
        }
    }
}
