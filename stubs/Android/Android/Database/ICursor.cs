// Stand-in for the Android host (Android.Database.ICursor; Android.Database.Sqlite): written from this app's calls.
using System;
using Android.StandIn;

namespace Android.Database
{
    public partial interface ICursor : Android.Runtime.IJavaObject
    {
        int Count { get; }

        int GetColumnIndex(string columnName);

        int GetColumnIndexOrThrow(string columnName);

        int GetInt(int columnIndex);

        long GetLong(int columnIndex);

        string GetString(int columnIndex);

        bool MoveToFirst();

        bool MoveToNext();

        void Close();
    }
}

namespace Android.Database.Sqlite
{
    /// <summary>Placeholder so `using Android.Database.Sqlite;` compiles (the app uses sqlite-net, not this).</summary>
    public partial class SQLiteException : Android.Util.AndroidRuntimeException
    {
    }
}

namespace Android.StandIn
{
    /// <summary>A cursor over rows held in memory (content resolver queries, DownloadManager queries).</summary>
    public class StandInCursor : Java.Lang.Object, Android.Database.ICursor
    {
        private readonly string[] columns;
        private readonly System.Collections.Generic.List<object[]> rows = new System.Collections.Generic.List<object[]>();
        private int position = -1;

        public StandInCursor(string[] columns, params object[][] rows)
        {
            this.columns = columns;
            this.rows.AddRange(rows);
        }

        public int Count => rows.Count;

        public int GetColumnIndex(string columnName)
        {
            return Array.IndexOf(columns, columnName);
        }

        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = GetColumnIndex(columnName);
            if (index < 0)
            {
                throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            }
            return index;
        }

        public int GetInt(int columnIndex)
        {
            return Convert.ToInt32(Value(columnIndex));
        }

        public long GetLong(int columnIndex)
        {
            return Convert.ToInt64(Value(columnIndex));
        }

        public string GetString(int columnIndex)
        {
            return Value(columnIndex)?.ToString();
        }

        public bool MoveToFirst()
        {
            position = 0;
            return rows.Count > 0;
        }

        public bool MoveToNext()
        {
            position++;
            return position < rows.Count;
        }

        /// <summary>
        /// Does nothing, so reads still work after Close, unlike Android.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Reading before MoveToFirst or past the end throws ArgumentOutOfRangeException, not
        /// Android's CursorIndexOutOfBoundsException.
        /// </summary>
        private object Value(int columnIndex)
        {
            return rows[position][columnIndex];
        }
    }
}
