/*
 * Defines typed DataSets for three XML settings files: two sensor layouts that share a five-column
 * string table and row class, and a point list with fourteen typed columns that have defaults.
 * Each DataSet creates its one table in a field initializer, adds it to Tables in its constructor
 * and returns that same instance through a property. Each table overrides GetRowType and
 * NewRowFromBuilder, so the rows that NewRow and ReadXml create are its typed row class, whose
 * properties read and write cells by column name.
 */
using System;
using System.Data;

namespace ElveVio
{
    /// <summary>
    /// Typed DataSets shared by the Sentinel-3 and Sputnik demos: the IR and ultrasonic sensor
    /// layouts and the P2P point table. Each one reads and writes its XML file through ReadXml.
    /// </summary>
    public class SensorConfigTable : DataTable
    {
        /// <summary>
        /// The table name is the XML element each row is read from and written to, so it must match
        /// the row elements in the layout file.
        /// </summary>
        public SensorConfigTable(string tableName) : base(tableName)
        {
            // All layout values are kept as text; the forms parse them.
            Columns.Add("OffsetX", typeof(string));
            Columns.Add("OffsetY", typeof(string));
            Columns.Add("Angle", typeof(string));
            Columns.Add("Weight", typeof(string));
            Columns.Add("DisTag", typeof(string));
        }

        /// <summary>
        /// Counts rows still marked deleted but not yet accepted; an empty table gives 0.
        /// </summary>
        public int Count
        {
            get { return Rows.Count; }
        }
    }

    /// <summary>
    /// Gives typed access to the five layout columns. Each getter casts the cell to string, so a
    /// cell holding DBNull, such as a column missing from a row in the file, throws
    /// InvalidCastException.
    /// </summary>
    public class SensorConfigRow : DataRow
    {
        /// <summary>
        /// Protected, so rows come only from a table's NewRowFromBuilder, through the subclasses
        /// below.
        /// </summary>
        protected SensorConfigRow(DataRowBuilder rb) : base(rb)
        {
        }

        public string OffsetX { get { return (string)this["OffsetX"]; } set { this["OffsetX"] = value; } }
        public string OffsetY { get { return (string)this["OffsetY"]; } set { this["OffsetY"] = value; } }
        public string Angle { get { return (string)this["Angle"]; } set { this["Angle"] = value; } }
        public string Weight { get { return (string)this["Weight"]; } set { this["Weight"] = value; } }
        public string DisTag { get { return (string)this["DisTag"]; } set { this["DisTag"] = value; } }
    }

    public class IrSensorConfigSet : DataSet
    {
        /// <summary>
        /// Created along with the set. The constructor adds this instance to Tables, and
        /// DataTableIrSensor returns it, so both routes reach the same rows.
        /// </summary>
        private DataTableIrSensorDataTable tableIrSensor = new DataTableIrSensorDataTable();

        public IrSensorConfigSet()
        {
            // Becomes the root element name when the set is written as XML.
            DataSetName = "IrSensorConfigSet";
            Tables.Add(tableIrSensor);
        }

        public DataTableIrSensorDataTable DataTableIrSensor
        {
            get { return tableIrSensor; }
        }

        public class DataTableIrSensorDataTable : SensorConfigTable
        {
            public DataTableIrSensorDataTable() : base("DataTableIrSensor")
            {
            }

            /// <summary>
            /// Tells DataTable which row class Rows holds. It must agree with NewRowFromBuilder
            /// below, which builds every row that NewRow and ReadXml create.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(DataTableIrSensorRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DataTableIrSensorRow(builder);
            }
        }

        public class DataTableIrSensorRow : SensorConfigRow
        {
            internal DataTableIrSensorRow(DataRowBuilder rb) : base(rb)
            {
            }
        }
    }

    public class UsSensorConfigSet : DataSet
    {
        /// <summary>
        /// Uses the same arrangement as the IR set, with its own set, table and row names, so the
        /// two files keep separate element names.
        /// </summary>
        private DataTableUsSensorDataTable tableUsSensor = new DataTableUsSensorDataTable();

        public UsSensorConfigSet()
        {
            DataSetName = "UsSensorConfigSet";
            Tables.Add(tableUsSensor);
        }

        public DataTableUsSensorDataTable DataTableUsSensor
        {
            get { return tableUsSensor; }
        }

        public class DataTableUsSensorDataTable : SensorConfigTable
        {
            public DataTableUsSensorDataTable() : base("DataTableUsSensor")
            {
            }

            protected override Type GetRowType()
            {
                return typeof(DataTableUsSensorRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DataTableUsSensorRow(builder);
            }
        }

        public class DataTableUsSensorRow : SensorConfigRow
        {
            internal DataTableUsSensorRow(DataRowBuilder rb) : base(rb)
            {
            }
        }
    }

    public class PointSet : DataSet
    {
        /// <summary>
        /// Uses the same arrangement as the sensor sets: the table is created here, added in the
        /// constructor and returned by PointConfigTable.
        /// </summary>
        private PointConfigTableDataTable tablePointConfig = new PointConfigTableDataTable();

        public PointSet()
        {
            DataSetName = "PointSet";
            Tables.Add(tablePointConfig);
        }

        public PointConfigTableDataTable PointConfigTable
        {
            get { return tablePointConfig; }
        }

        public class PointConfigTableDataTable : DataTable
        {
            public PointConfigTableDataTable() : base("PointConfigTable")
            {
                // The forms read the grid cells by index, so this order and these types must stay.
                // A row that the grid adds gets the values of the forms' own new points.
                Columns.Add("TargetX", typeof(double)).DefaultValue = 0.0;
                Columns.Add("TargetY", typeof(double)).DefaultValue = 0.0;
                Columns.Add("TargetDir", typeof(double)).DefaultValue = 0.0;
                Columns.Add("StopTime", typeof(int)).DefaultValue = 0;
                // With these defaults, a fresh NewRow already reads TargetX, TargetY and TargetDir
                // 0, ForwardSpeed 0.3, TargetTime 200, TargetTolerance 0.1 and MaxTurnSpeed 35,
                // before any cell is set.
                Columns.Add("ForwardSpeed", typeof(double)).DefaultValue = 0.3;
                Columns.Add("Forgetable", typeof(bool)).DefaultValue = true;
                Columns.Add("NonStop", typeof(bool)).DefaultValue = true;
                Columns.Add("FinalPosture", typeof(bool)).DefaultValue = false;
                Columns.Add("TargetTime", typeof(int)).DefaultValue = 200;
                Columns.Add("TargetTolerance", typeof(double)).DefaultValue = 0.1;
                Columns.Add("MaxTurnSpeed", typeof(double)).DefaultValue = 35.0;
                Columns.Add("CAEnable", typeof(bool)).DefaultValue = true;
                Columns.Add("ReverseDrive", typeof(bool)).DefaultValue = false;
                Columns.Add("TargetDirTolerance", typeof(double)).DefaultValue = 15.0;
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>
            /// Rows.Add expects a row made by this table's NewRow. Adding a row that already
            /// belongs to a table throws ArgumentException.
            /// </summary>
            public void AddPointConfigTableRow(PointConfigTableRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(PointConfigTableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PointConfigTableRow(builder);
            }
        }

        /// <summary>
        /// Each getter unboxes to the exact type given in Columns.Add above, so those types and
        /// these casts must change together. A DBNull cell throws InvalidCastException.
        /// </summary>
        public class PointConfigTableRow : DataRow
        {
            internal PointConfigTableRow(DataRowBuilder rb) : base(rb)
            {
            }

            public double TargetX { get { return (double)this["TargetX"]; } set { this["TargetX"] = value; } }
            public double TargetY { get { return (double)this["TargetY"]; } set { this["TargetY"] = value; } }
            public double TargetDir { get { return (double)this["TargetDir"]; } set { this["TargetDir"] = value; } }
            public int StopTime { get { return (int)this["StopTime"]; } set { this["StopTime"] = value; } }
            public double ForwardSpeed { get { return (double)this["ForwardSpeed"]; } set { this["ForwardSpeed"] = value; } }
            public bool Forgetable { get { return (bool)this["Forgetable"]; } set { this["Forgetable"] = value; } }
            public bool NonStop { get { return (bool)this["NonStop"]; } set { this["NonStop"] = value; } }
            public bool FinalPosture { get { return (bool)this["FinalPosture"]; } set { this["FinalPosture"] = value; } }
            public int TargetTime { get { return (int)this["TargetTime"]; } set { this["TargetTime"] = value; } }
            public double TargetTolerance { get { return (double)this["TargetTolerance"]; } set { this["TargetTolerance"] = value; } }
            public double MaxTurnSpeed { get { return (double)this["MaxTurnSpeed"]; } set { this["MaxTurnSpeed"] = value; } }
            public bool CAEnable { get { return (bool)this["CAEnable"]; } set { this["CAEnable"] = value; } }
            public bool ReverseDrive { get { return (bool)this["ReverseDrive"]; } set { this["ReverseDrive"] = value; } }
            public double TargetDirTolerance { get { return (double)this["TargetDirTolerance"]; } set { this["TargetDirTolerance"] = value; } }
        }
    }
}
