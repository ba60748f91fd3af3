/*
 * Turns a DataTable into typed records by reflection. Each parser creates an instance of its
 * target type and walks every row. For each column after the first, it looks for a public property
 * whose name equals the column name exactly, converts the cell with Convert.ChangeType and sets
 * the property. The single-record parsers write every row into the same instance, so later rows
 * overwrite earlier ones and the result holds the last row's values. HtmlParse instead builds one
 * Attachment per row and returns them in row order. Columns without a matching property are
 * skipped, and unmatched properties keep their default values.
 */
using System;
using System.Data;

namespace Ralvanor.DataAccesLayer
{
    public class DataTableParse
    {
        /// <summary>
        /// Returns an ES_GIRIS built from the table; with no rows every property comes back null.
        /// Example: two rows whose SORGU_ID cells are A and then B give a record with SORGU_ID B.
        /// </summary>
        public static ES_GIRIS ralvanorGirisParse(DataTable ralvanorTable)
        {
            ES_GIRIS ralvanorLine = new ES_GIRIS();
            Type aType = ralvanorLine.GetType();

            foreach (DataRow row in ralvanorTable.Rows)
            {
                // The index starts at 1, so the first column is never read even if its name
                // matches a property; with five columns, only indexes 1 to 4 are mapped.
                for (int i = 1; i < ralvanorTable.Columns.Count; i++)
                {
                    var properties = aType.GetProperties();

                    Array.ForEach(properties, property => {
                        // This is plain string equality, so the match is case-sensitive: a column
                        // named Tckn does not fill TCKN.
                        if (property.Name == ralvanorTable.Columns[i].ColumnName)
                        {
                            // ChangeType converts the cell to the property's type; a cell it
                            // cannot convert makes it throw, which aborts the whole parse.
                            property.SetValue(ralvanorLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
            }

            return ralvanorLine;
        }

         /// <summary>
         /// Same mapping as ralvanorGirisParse, into ES_CIKIS: column 0 is skipped, names must
         /// match exactly, and the last row wins.
         /// </summary>
         public static ES_CIKIS ralvanorCikisParse(DataTable ralvanorTable)
        {
            ES_CIKIS ralvanorLine = new ES_CIKIS();
            Type aType = ralvanorLine.GetType();

            foreach (DataRow row in ralvanorTable.Rows)
            {
                for (int i = 1; i < ralvanorTable.Columns.Count; i++)
                {
                    var properties = aType.GetProperties();

                    Array.ForEach(properties, property => {
                        if (property.Name == ralvanorTable.Columns[i].ColumnName)
                        {
                            property.SetValue(ralvanorLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
            }

            return ralvanorLine;
        }

        public static ES_VIZITE ViziteParse(DataTable ralvanorTable)
        {
            ES_VIZITE viziteLine = new ES_VIZITE();
            Type aType = viziteLine.GetType();

            foreach (DataRow row in ralvanorTable.Rows)
            {
                for (int i = 1; i < ralvanorTable.Columns.Count; i++)
                {
                    var properties = aType.GetProperties();

                    Array.ForEach(properties, property => {
                        if (property.Name == ralvanorTable.Columns[i].ColumnName)
                        {
                            property.SetValue(viziteLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
            }

            return viziteLine;
        }
        public static ManuelRapor manuelParse(DataTable ralvanorTable)
        {
            ManuelRapor line = new ManuelRapor();
            // ManuelRapor is a struct, so SetValue on the variable line would box a fresh copy on
            // each call and lose the write. The struct is therefore boxed once here, every
            // property is set on that box, and the box is unboxed on return.
            object boxedLine = line;
            Type aType = line.GetType();

            foreach (DataRow row in ralvanorTable.Rows)
            {
                for (int i = 1; i < ralvanorTable.Columns.Count; i++)
                {
                    var properties = aType.GetProperties();

                    Array.ForEach(properties, property => {
                        if (property.Name == ralvanorTable.Columns[i].ColumnName)
                        {
                            property.SetValue(boxedLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
            }

            return (ManuelRapor)boxedLine;
        }
        /// <summary>
        /// The result holds the last row's values; an empty table returns a default ViziteOnay with
        /// its strings null and its ints 0. The boxing follows the same reasoning as in
        /// manuelParse, because ViziteOnay is also a struct.
        /// </summary>
        public static ViziteOnay onayParse(DataTable ralvanorTable)
        {
            ViziteOnay line = new ViziteOnay();
            object boxedLine = line;
            Type aType = line.GetType();

            foreach (DataRow row in ralvanorTable.Rows)
            {
                for (int i = 1; i < ralvanorTable.Columns.Count; i++)
                {
                    var properties = aType.GetProperties();

                    Array.ForEach(properties, property => {
                        if (property.Name == ralvanorTable.Columns[i].ColumnName)
                        {
                            property.SetValue(boxedLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
            }

            return (ViziteOnay)boxedLine;
        }


        public static ES_BILDIRGE mappaParse(DataTable ralvanorTable)
        {
            ES_BILDIRGE bildirgeLine = new ES_BILDIRGE();
            Type aType = bildirgeLine.GetType();

            // The property list is read once, before the loops, rather than once per column; the
            // mapping result is the same as in the other parsers.
            var properties = aType.GetProperties();

            foreach (DataRow row in ralvanorTable.Rows)
            {
                for (int i = 1; i < ralvanorTable.Columns.Count; i++)
                {
                    Array.ForEach(properties, property => {
                        if (property.Name == ralvanorTable.Columns[i].ColumnName)
                        {
                            property.SetValue(bildirgeLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
            }

            return bildirgeLine;
        }

        public static Attachment[] HtmlParse(DataTable HtmlTable)
        {
            

            // The array has one slot per row, so an empty table yields an empty array rather than
            // null.
            Attachment[] html= new Attachment[HtmlTable.Rows.Count];
            Type aType = typeof(Attachment);

            var properties = aType.GetProperties();

            foreach (DataRow row in HtmlTable.Rows)
            {
                // A new instance is made for each row and held as object, so SetValue writes into
                // the same instance that is later stored in the array.
                object boxedLine = new Attachment();
                for (int i = 1; i < HtmlTable.Columns.Count; i++)
                {
                    Array.ForEach(properties, property => {
                        if (property.Name == HtmlTable.Columns[i].ColumnName)
                        {
                            property.SetValue(boxedLine, Convert.ChangeType(row[i], property.PropertyType), null);
                        }
                    });
                }
                // IndexOf gives the row's position in the table, so the array follows row order.
                html[HtmlTable.Rows.IndexOf(row)] = (Attachment)boxedLine;
            }
            return html;
        }


    }
}
