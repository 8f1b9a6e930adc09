using System.Collections.Generic;


namespace DorveTo
{
    /// <summary>
    /// This class contains two things - a class similar to a ResultSet and a
    /// collection of logging information.
    /// 
    /// The base functionality is that of a ResultSet - the names of the columns, the size of the columns
    /// and the data.
    /// 
    /// Additional functionality is to have a LogMgr which
    /// uses ResultData to contain info messages, warnings, and errors
    /// </summary>
    public class ResultDataMgr
    {
        /// <summary>
        /// We use a List of <ResultData> because 
        ///  a. A List allows dynamic collection functionality
        ///  b. A List has a direct indexer for performance
        ///  c. The individual item class has column names and sizes
        /// </summary>
        private List<ResultData> m_listItems = new List<ResultData>();

        /// <summary>
        /// Access to the main log data item
        /// </summary>
        public List<ResultData> ListItems
        {
            get { return m_listItems; }
            // Replacing the list leaves the counts and flags unchanged, so they can disagree with
            // the new contents.
            set { m_listItems = value; }
        }

        bool _hasErrors = false;
        bool _hasWarning = false;
        bool _hasRows = false;

        /// <summary>
        /// Are there any Error messages?
        /// </summary>
        public bool HasErrors
        {
            get { return _hasErrors; }
            // These setters let callers raise or clear the flags without touching the counts or
            // the list.
            set { _hasErrors = value; }
        }

        /// <summary>
        /// Flag if there are any Warning messages
        /// </summary>
        public bool HasWarning
        {
            get { return _hasWarning; }
            set { _hasWarning = value; }
        }

        /// <summary>
        /// Returns TRUE if there are any rows in the current
        /// dataset.
        /// </summary>
        public bool HasRows
        {
            get { return _hasRows; }
            set { _hasRows = value; }
        }

        int _numInfoMessages = 0;
        int _numWarningMessages = 0;
        int _numErrorMessages = 0;

        /// <summary>
        /// The number of Info messages
        /// </summary>
        public int NumInfoMessages
        {
            get { return _numInfoMessages; }
            set { _numInfoMessages = value; }
        }

        /// <summary>
        /// The number of warning messages
        /// </summary>
        public int NumWarningMessages
        {
            get { return _numWarningMessages; }
            set { _numWarningMessages = value; }
        }

        /// <summary>
        /// The number of Error messages
        /// </summary>
        public int NumErrorMessages
        {
            get { return _numErrorMessages; }
            // The counts are also writable directly, so they hold only what AddItem added unless a
            // caller overrides them.
            set { _numErrorMessages = value; }
        }

        /// <summary>
        /// Merge one Dataset (mgrSource) into the current Dataset.  
        /// 
        /// Every item is added with AddItem so that the counts and flags are updated properly.
        /// </summary>
        /// <param name="mgrSource">Source of the lines to be merged in</param>
        public void MergeItems(ResultDataMgr mgrSource)
        {
            // Merge 2nd dataset into the current one
            foreach (ResultData item in mgrSource.ListItems)
            {
                // Re-adding through AddItem recounts each entry and resets the flags here; the
                // source's own counts are not copied. Only the source's top-level entries are
                // walked, and children stored under them are not re-added.
                AddItem(item.ItemValue, item.ItemType);
            } // for
        } // MergeItems

        /// <summary>
        /// Central routine to add items to the LISTS.
        /// </summary>
        /// <param name="item">Text of the item to store</param>
        /// <param name="itemType">One of: "Info", "Warn",  "Error"</param>
        /// <returns>The item object that has been added.</returns>
        public ResultData AddItem(string item, ResultData.EItemType itemType)
        {
            // call worker routine to do the work
            ResultData retItem = AddItem(null, item, itemType);
            return retItem;
        } // AddItem overload #1

        /// <summary>
        /// Do the work of adding the msg right now
        /// Note that some log messages have only one message
        /// while others have two, the second is considered
        /// the 'Detail' message.
        /// </summary>
        /// <param name="parent">the LogData object which owns the new row</param>
        /// <param name="item">the Error/Warn/Info msg</param>
        /// <param name="itemType">Error/warn/info</param>
        public ResultData AddItem(ResultData parent, string item, ResultData.EItemType itemType)
        {
            ResultData resultItem = null;

            // isError is set but not read again in this method.
            bool isError = false;

            // Any type other than Error or Warning is counted as info.
            if (itemType == ResultData.EItemType.Error)    // error
            {
                isError = true;
                HasErrors = true;
                ++_numErrorMessages;
            }
            else
            {
                bool bIsWarning = (itemType == ResultData.EItemType.Warning);

                if (bIsWarning)    // warn
                {
                    HasWarning = true;
                    ++_numWarningMessages;
                }
                else
                    ++_numInfoMessages;
            }

            // if this is a blank message, then it's usually
            // a marker line in a file or report so
            // it is counted but not stored
            if (!string.IsNullOrWhiteSpace(item))
            {
                HasRows = true;
                // HasRows is set only when an entry is actually stored, so a run of blank messages
                // leaves it false while the counts rise.
                resultItem = new ResultData(item, itemType);

                // With a parent, the entry is stored in the parent's own list instead of this one,
                // yet the counts and flags above still change here.
                if (parent == null)
                    m_listItems.Add(resultItem);
                else
                    parent.Details.Add(resultItem);
            }

            // Returns null for a null or whitespace message, so callers that nest detail entries
            // under the result must check it before passing it as a parent.
            return resultItem;
        } // AddItem overload #2

        /// <summary>
        /// Adds a message of the given kind; the name the result parsers use for AddItem.
        /// </summary>
        public ResultData AddMessage(string message, ResultData.EItemType itemType)
        {
            return AddItem(message, itemType);
        }

        /// <summary>
        /// Are there any Error messages?
        /// </summary>
        public bool HasError()
        {
            return HasErrors;
        }
    } // class ResultDataMgr
}  // namespace
