/*
 * Holds servo settings in two shapes: ServoConfigSet as plain fields, and a typed DataSet whose
 * single table has one row of Ini, Min and Max per servo. As a result, servo rows loaded from XML
 * can be read back through typed properties.
 */
using System;
using System.Data;

namespace ElveVio.SputnikDemo
{
    /// <summary>
    /// One servo's start position and range, in servo pulse units.
    /// </summary>
    public class ServoConfigSet
    {
        /// <summary>
        /// Ini is short while Min and Max are int, matching the column types of the table below.
        /// </summary>
        public short Ini;
        public int Min;
        public int Max;
    }

    /// <summary>
    /// Typed DataSet for servoconfig.xml: one row per servo channel, read through ReadXml.
    /// </summary>
    public class DataSetServoConfig : DataSet
    {
        private ServoConfigDataTableDataTable tableServoConfig = new ServoConfigDataTableDataTable();

        public DataSetServoConfig()
        {
            DataSetName = "DataSetServoConfig";
            Tables.Add(tableServoConfig);
        }

        public ServoConfigDataTableDataTable ServoConfigDataTable
        {
            get { return tableServoConfig; }
        }

        public class ServoConfigDataTableDataTable : DataTable
        {
            public ServoConfigDataTableDataTable() : base("ServoConfigDataTable")
            {
                // The Ini column is Int16 because the row's getter unboxes it as short; any other
                // column type would make that cast throw.
                Columns.Add("Ini", typeof(short));
                Columns.Add("Min", typeof(int));
                Columns.Add("Max", typeof(int));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            protected override Type GetRowType()
            {
                return typeof(ServoConfigDataTableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ServoConfigDataTableRow(builder);
            }
        }

        public class ServoConfigDataTableRow : DataRow
        {
            internal ServoConfigDataTableRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// A DBNull cell, such as a value missing from a row in the XML, throws
            /// InvalidCastException in these getters.
            /// </summary>
            public short Ini { get { return (short)this["Ini"]; } set { this["Ini"] = value; } }
            public int Min { get { return (int)this["Min"]; } set { this["Min"] = value; } }
            public int Max { get { return (int)this["Max"]; } set { this["Max"] = value; } }
        }
    }
}
