/*
 * Checks that a string parses as a DateTime, throwing FormatException if not, and pads a single
 * leading digit before the first slash with a zero.
 */
using System;
using System.Data.OleDb;
using NLog;

namespace SynTools
{
    public class Date
    {
        public static string FixDate(string date)
        {
            DateTime parsedDate;
            if (!DateTime.TryParse(date, out parsedDate))
                throw new FormatException("DateHelper.FixDate : Input string is not a correct date");
            return date.IndexOf('/') == 1 ? "0" + date : date;
        }

    }
}
