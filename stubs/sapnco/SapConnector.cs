// Stand-in for the SAP .NET Connector 3.0 (sapnco.dll), which is Windows-only, and for the SAP
// system behind it, which can't be had here. It holds only the members that the library calls.
// The SAP side is RfcRepository.FunctionModules: handlers, by function name, that play SAP's
// function modules. A test or an example fills it; Invoke hands the function to its handler.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SAP.Middleware.Connector
{
    public enum RfcDataType { CHAR, DATE, BCD, STRING, INT1, INT2, INT4, FLOAT, NUM, BYTE }

    public interface IDestinationConfiguration
    {
        RfcConfigParameters GetParameters(string destinationName);
        bool ChangeEventsSupported();
        event RfcDestinationManager.ConfigurationChangeHandler ConfigurationChanged;
    }

    /// <summary>Logon values of one destination, by parameter name.</summary>
    public class RfcConfigParameters : Dictionary<string, string>
    {
        public const string AppServerHost = "ASHOST";
        public const string SAPRouter = "SAPROUTER";
        public const string Client = "CLIENT";
        public const string User = "USER";
        public const string Password = "PASSWD";
        public const string SystemNumber = "SYSNR";
        public const string Language = "LANG";
        public const string PoolSize = "POOL_SIZE";
        public const string SystemID = "SYSID";
        public const string AbapDebug = "ABAP_DEBUG";

        public enum EventType { CHANGED }
    }

    public class RfcConfigurationEventArgs : EventArgs
    {
        public RfcConfigurationEventArgs(RfcConfigParameters.EventType changeType)
        {
            ChangeType = changeType;
        }

        public RfcConfigParameters.EventType ChangeType { get; private set; }
    }

    public static class RfcDestinationManager
    {
        public delegate void ConfigurationChangeHandler(string destinationName, RfcConfigurationEventArgs args);

        private static IDestinationConfiguration configuration;
        private static readonly Dictionary<string, RfcDestination> destinations = new Dictionary<string, RfcDestination>();

        public static bool IsDestinationConfigurationRegistered()
        {
            return configuration != null;
        }

        public static void RegisterDestinationConfiguration(IDestinationConfiguration config)
        {
            if (configuration != null)
                throw new InvalidOperationException("A destination configuration is already registered.");
            configuration = config;
            if (config.ChangeEventsSupported())
                config.ConfigurationChanged += (name, args) => destinations.Remove(name);
        }

        /// <summary>
        /// Makes a destination from the registered configuration's parameters once, and keeps it
        /// until the configuration raises ConfigurationChanged for it.
        /// </summary>
        public static RfcDestination GetDestination(string name)
        {
            if (configuration == null)
                throw new InvalidOperationException("No destination configuration is registered.");
            RfcDestination destination;
            if (!destinations.TryGetValue(name, out destination))
                destinations.Add(name, destination = new RfcDestination(configuration.GetParameters(name)));
            return destination;
        }
    }

    public class RfcDestination
    {
        internal readonly RfcConfigParameters Parameters;

        internal RfcDestination(RfcConfigParameters parameters)
        {
            Parameters = parameters;
        }

        public RfcRepository Repository
        {
            // A new repository on every call, over the static FunctionModules. NCo gives the
            // destination's repository, with metadata from the SAP system.
            get { return new RfcRepository(); }
        }
    }

    public class RfcRepository
    {
        /// <summary>
        /// The SAP side: a handler for each function module, by name. It gets the invoked function
        /// and the logon values of the destination it was invoked on.
        /// </summary>
        public static readonly Dictionary<string, Action<IRfcFunction, RfcConfigParameters>> FunctionModules =
            new Dictionary<string, Action<IRfcFunction, RfcConfigParameters>>();

        internal RfcRepository() { }

        public IRfcFunction CreateFunction(string name)
        {
            if (!FunctionModules.ContainsKey(name))
                throw new ArgumentException("Function module " + name + " does not exist.", "name");
            return new RfcFunction(name);
        }
    }

    public class RfcElementMetadata
    {
        public string Name { get; internal set; }
        public RfcDataType DataType { get; internal set; }
    }

    public interface IRfcStructure
    {
        int ElementCount { get; }
        RfcElementMetadata GetElementMetadata(int index);
        string GetString(string name);
        decimal GetDecimal(string name);
        int GetInt(string name);
        double GetDouble(string name);
        void SetValue(string name, string value);
        void SetValue(string name, int value);
        void SetValue(string name, decimal value);
        void SetValue(string name, double value);
    }

    /// <summary>A function's import values are read like a structure's.</summary>
    public interface IRfcFunction : IRfcStructure
    {
        void Invoke(RfcDestination destination);
        IRfcStructure GetStructure(string name);
        IRfcTable GetTable(string name);
    }

    /// <summary>Rows of a table; SetValue writes into the row that Append added last.</summary>
    public interface IRfcTable : IReadOnlyList<IRfcStructure>
    {
        void Append();
        void SetValue(string name, string value);
        void SetValue(string name, int value);
    }

    internal class RfcStructure : IRfcStructure
    {
        private readonly List<RfcElementMetadata> elements = new List<RfcElementMetadata>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public int ElementCount
        {
            get { return elements.Count; }
        }

        public RfcElementMetadata GetElementMetadata(int index)
        {
            return elements[index];
        }

        /// <summary>
        /// A field never set throws KeyNotFoundException here, where NCo gives the field's initial
        /// value.
        /// </summary>
        public string GetString(string name) { return Convert.ToString(values[name], CultureInfo.InvariantCulture); }
        public decimal GetDecimal(string name) { return Convert.ToDecimal(values[name], CultureInfo.InvariantCulture); }
        public int GetInt(string name) { return Convert.ToInt32(values[name], CultureInfo.InvariantCulture); }
        public double GetDouble(string name) { return Convert.ToDouble(values[name], CultureInfo.InvariantCulture); }

        public void SetValue(string name, string value) { Set(name, value, RfcDataType.CHAR); }
        public void SetValue(string name, int value) { Set(name, value, RfcDataType.INT4); }
        public void SetValue(string name, decimal value) { Set(name, value, RfcDataType.BCD); }
        public void SetValue(string name, double value) { Set(name, value, RfcDataType.FLOAT); }

        /// <summary>
        /// Any name is accepted. Its element is added on first set, with the type of the setter
        /// used. In NCo the elements and their types come from SAP's metadata, and a name outside
        /// it throws.
        /// </summary>
        private void Set(string name, object value, RfcDataType type)
        {
            RfcElementMetadata element = elements.Find(e => e.Name == name);
            if (element == null)
                elements.Add(element = new RfcElementMetadata { Name = name });
            element.DataType = type;
            values[name] = value;
        }
    }

    internal class RfcTable : List<IRfcStructure>, IRfcTable
    {
        public void Append() { Add(new RfcStructure()); }
        public void SetValue(string name, string value) { this[Count - 1].SetValue(name, value); }
        public void SetValue(string name, int value) { this[Count - 1].SetValue(name, value); }
    }

    internal class RfcFunction : RfcStructure, IRfcFunction
    {
        private readonly string name;
        private readonly Dictionary<string, IRfcStructure> structures = new Dictionary<string, IRfcStructure>();
        private readonly Dictionary<string, IRfcTable> tables = new Dictionary<string, IRfcTable>();

        internal RfcFunction(string name)
        {
            this.name = name;
        }

        /// <summary>Refuses a destination with no application server, as a failed logon would.</summary>
        public void Invoke(RfcDestination destination)
        {
            string host;
            // Only the host is checked and no logon happens. NCo logs on with the destination's
            // parameters and fails on a wrong user or password.
            if (!destination.Parameters.TryGetValue(RfcConfigParameters.AppServerHost, out host) || string.IsNullOrEmpty(host))
                throw new InvalidOperationException("Logon failed: the destination has no application server host.");
            RfcRepository.FunctionModules[name](this, destination.Parameters);
        }

        /// <summary>
        /// Any name gives a structure, made empty on first use. NCo has only the structures the
        /// function's metadata defines.
        /// </summary>
        public IRfcStructure GetStructure(string name)
        {
            IRfcStructure structure;
            if (!structures.TryGetValue(name, out structure))
                structures.Add(name, structure = new RfcStructure());
            return structure;
        }

        public IRfcTable GetTable(string name)
        {
            IRfcTable table;
            if (!tables.TryGetValue(name, out table))
                tables.Add(name, table = new RfcTable());
            return table;
        }
    }
}
