/*
 * Collects column/value entries and condition entries, then renders them as INSERT, UPDATE or
 * DELETE text or as a bare condition list. AddEntry and AddWhereEntry filter each value, double
 * its single quotes and append it to _items or _whereItems; the Get methods only concatenate what
 * those lists hold. Nothing clears the lists, so every Get call renders all entries added so far.
 * The syntax passed to the constructor decides whether string values get an N prefix.
 */
using System;
using System.Collections;
using System.Text;
using DorveTo;

namespace ZallaTra
{
  public class IsSqlStatementBuilder
  {
    /// <summary>
    /// One rendered pair; Operator is the joiner written after this condition, and
    /// ComparisonOperator sits between field and value.
    /// </summary>
    internal class SqlEntry
    {
      public string FieldName;
      public string Value;
      public string Operator;
      public SqlType DataType;
      public string ComparisonOperator = "=";
    }

    /// <summary>
    /// Only SqlNVarChar and SqlNull change rendering; every other type is written as a plain quoted
    /// string.
    /// </summary>
    public enum SqlType
    {
      SqlInt = 0,
      SqlNVarChar,
      SqlBit,
      SqlDate,
      SqlNull,
    }

    public void AddEntry(string fld, string val, SqlType sqlType, bool skipEmptyValue)
    {
      // A maxLength of -1 turns truncation off.
      AddEntry(fld, val, sqlType, skipEmptyValue, -1);
    }

    public void AddEntry(string fld, string val, SqlType sqlType, bool skipEmptyValue, int maxLength)
    {
      // Any exception is swallowed, so the entry is just not added.
      try
      {
        if (val == null)
          return;

        // A value containing the DoNotSet marker is dropped; an empty or whitespace marker
        // disables this check.
        if (!string.IsNullOrWhiteSpace(this.DoNotSet) && val.Contains(DoNotSet))
          return;

        if (skipEmptyValue && val.Length == 0)
          return;

        // A match on QlmDataStatic.NullString, ignoring case, becomes SQL NULL whatever sqlType
        // says, and skips truncation and quote doubling.
        if (val.ToLower() == QlmDataStatic.NullString.ToLower())
        {
          SqlEntry nullEntry = new SqlEntry();
          nullEntry.DataType = SqlType.SqlNull;
          nullEntry.FieldName = fld;
          nullEntry.Value = val;

          _items.Add(nullEntry);
          return;
        }

        // Truncation runs before quote doubling, so the stored text can exceed maxLength: "ab'cd"
        // with 4 becomes "ab'c", then "ab''c".
        if (maxLength != -1 && sqlType == SqlType.SqlNVarChar)
        {
          if (val.Length > maxLength)
            val = val.Substring(0, maxLength);
        }

        SqlEntry entry = new SqlEntry();
        entry.FieldName = fld;
        // O'Brien is stored as O''Brien so it stays inside the quotes used by the Get methods.
        entry.Value = val.Replace("'", "''");
        entry.DataType = sqlType;

        _items.Add(entry);
      }
      catch { }
    }

    public void AddWhereEntry(string fld, string val, string sqlOperator,
      SqlType sqlType, string comparisonOperator)
    {
      this.AddWhereEntry(fld, val, sqlOperator, sqlType, true, comparisonOperator);
    }

    public void AddWhereEntry(string fld, string val, string sqlOperator, SqlType sqlType)
    {
      AddWhereEntry(fld, val, sqlOperator, sqlType, true, "=");
    }

    public void AddWhereEntry(string fld, string val, string sqlOperator,
      SqlType sqlType, bool skipEmptyVal, string comparisonOperator)
    {
      try
      {
        // && binds tighter than ||, so null is always skipped, while whitespace is skipped only
        // when skipEmptyVal is true.
        if (val == null || string.IsNullOrWhiteSpace(val) && skipEmptyVal)
        {
          // Lets GetUpdateSql and GetDeleteSql tell an all-skipped filter from no filter at all.
          _whereSkipped = true;
          return;
        }

        SqlEntry whereItem = new SqlEntry();
        whereItem.DataType = sqlType;
        whereItem.FieldName = fld;
        whereItem.Value = val.Replace("'", "''");
        // Printed after this condition to join it to the next one, so the last entry's Operator is
        // never written.
        whereItem.Operator = sqlOperator;
        whereItem.ComparisonOperator = comparisonOperator;

        _whereItems.Add(whereItem);
      }
      catch { }
    }

    public string GetInsertSql(string table)
    {
      StringBuilder sb = new StringBuilder();
      // The table name is inserted as given.
      sb.Append(string.Format("INSERT INTO {0} (", table));

      int count = _items.Count;

      for (int i = 0; i < count; i++)
      {
        SqlEntry di = (SqlEntry)_items[i];
        sb.Append(di.FieldName);

        // Commas go between entries, not after the last; with no entries the result is "INSERT
        // INTO t () values ()".
        if (i != count - 1)
        {
          sb.Append(",");
        }
      }

      sb.Append(") values (");

      for (int i = 0; i < count; i++)
      {
        SqlEntry di = (SqlEntry)_items[i];

        // Under the Sql syntax "abc" renders as N'abc'; any other syntax gives 'abc'.
        if (di.DataType == SqlType.SqlNVarChar && _sqlSyntax == ZallaTraFactory.SqlSyntax.Sql)
        {
          sb.Append(string.Format("N'{0}'", di.Value));
        }
        else
        {
          // NULL is written unquoted.
          sb.Append(di.DataType == SqlType.SqlNull ? "NULL" : string.Format("'{0}'", di.Value));
        }

        if (i != count - 1)
        {
          sb.Append(",");
        }
      }

      sb.Append(")");

      string res = sb.ToString();

      return res;
    }

    public string GetUpdateSql(string table)
    {
      StringBuilder sb = new StringBuilder();

      sb.Append(string.Format("UPDATE {0} SET ", table));
      int count = _items.Count;
      for (int i = 0; i < count; i++)
      {
        SqlEntry di = (SqlEntry)_items[i];
        sb.Append(di.FieldName);

        if (di.DataType == SqlType.SqlNVarChar && _sqlSyntax == ZallaTraFactory.SqlSyntax.Sql)
        {
          sb.Append(string.Format("=N'{0}'", di.Value));
        }
        else
        {
          if (di.DataType == SqlType.SqlNull)
          {
            sb.Append("=NULL");
          }
          else
          {
            sb.Append(string.Format("='{0}'", di.Value));
          }
        }
        if (i != count - 1)
        {
          sb.Append(",");
        }
      }
      // _whereSkipped is only consulted when no condition was kept; if some were kept, they alone
      // form the clause.
      count = _whereItems.Count;

      if (count > 0)
      {
        sb.Append(" WHERE ");
      }
      else if (_whereSkipped)
      {
        // Every where entry was skipped as empty: the statement matches no row, not all of them.
        sb.Append(" WHERE 1=0");
      }
      for (int i = 0; i < count; i++)
      {
        SqlEntry di = (SqlEntry)_whereItems[i];
        sb.Append(di.FieldName);

        // Conditions have no SqlNull case, so a null-typed condition is rendered as a quoted
        // value.
        if (di.DataType == SqlType.SqlNVarChar && _sqlSyntax == ZallaTraFactory.SqlSyntax.Sql)
        {
          sb.Append(string.Format("{1}N'{0}'", di.Value, di.ComparisonOperator));
        }
        else
        {
          sb.Append(string.Format("{1}'{0}'", di.Value, di.ComparisonOperator));
        }

        // With entries a/"1"/"AND" and b/"2", the output is a='1' AND b='2'.
        if (i != count - 1)
        {
          sb.Append(" ");
          sb.Append(di.Operator);
          sb.Append(" ");
        }
      }
      string res = sb.ToString();

      return res;
    }

    public string GetDeleteSql(string table)
    {
      StringBuilder sb = new StringBuilder();

      // Followed by " WHERE ", this leaves two spaces before WHERE.
      sb.Append(string.Format("DELETE FROM {0} ", table));

      int count = _whereItems.Count;

      if (count > 0)
      {
        sb.Append(" WHERE ");
      }
      else if (_whereSkipped)
      {
        // Every where entry was skipped as empty: the statement matches no row, not all of them.
        sb.Append(" WHERE 1=0");
      }
      for (int i = 0; i < count; i++)
      {
        SqlEntry di = (SqlEntry)_whereItems[i];
        sb.Append(di.FieldName);

        if (di.DataType == SqlType.SqlNVarChar && _sqlSyntax == ZallaTraFactory.SqlSyntax.Sql)
        {
          sb.Append(string.Format("{1}N'{0}'", di.Value, di.ComparisonOperator));
        }
        else
        {
          sb.Append(string.Format("{1}'{0}'", di.Value, di.ComparisonOperator));
        }

        if (i != count - 1)
        {
          sb.Append(" ");
          sb.Append(di.Operator);
          sb.Append(" ");
        }
      }

      string res = sb.ToString();

      return res;
    }

    /// <summary>
    /// Returns the conditions without the WHERE keyword, ignores _whereSkipped, and gives an empty
    /// string when there are no conditions.
    /// </summary>
    public string GetWhereClause()
    {
      StringBuilder sb = new StringBuilder();

      int count = _whereItems.Count;

      for (int i = 0; i < count; i++)
      {
        SqlEntry di = (SqlEntry)_whereItems[i];
        sb.Append(di.FieldName);

        if (di.DataType == SqlType.SqlNVarChar && _sqlSyntax == ZallaTraFactory.SqlSyntax.Sql)
        {
          sb.Append(string.Format("{1}N'{0}'", di.Value, di.ComparisonOperator));
        }
        else
        {
          sb.Append(string.Format("{1}'{0}'", di.Value, di.ComparisonOperator));
        }

        if (i != count - 1)
        {
          sb.Append(" ");
          sb.Append(di.Operator);
          sb.Append(" ");
        }
      }
      string res = sb.ToString();

      return res;
    }

    #region Properties

    /// <summary>
    /// Marker checked by AddEntry; values containing it are never added.
    /// </summary>
    public string DoNotSet
    {
      set { _doNotSet = value; }
      get { return _doNotSet; }
    }

    #endregion Properties

    #region Member Variables

    ZallaTraFactory.SqlSyntax _sqlSyntax = ZallaTraFactory.SqlSyntax.Sql;
    string _doNotSet = string.Empty;
    ArrayList _items = new ArrayList(10);
    ArrayList _whereItems = new ArrayList(10);
    /// <summary>
    /// Set by any skipped condition and never reset.
    /// </summary>
    bool _whereSkipped = false;
    #endregion Member Variables

    #region Constructors

    /// <summary>
    /// The syntax is fixed for the builder's lifetime.
    /// </summary>
    public IsSqlStatementBuilder(ZallaTraFactory.SqlSyntax sqlSyntax)
    {
      _sqlSyntax = sqlSyntax;
    }

    #endregion Constructors
  }
}
