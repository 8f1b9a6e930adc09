/*
 * Holds a node's values in mutable properties, each reading and writing its own private field with
 * no checks or side effects, so callers keep the values consistent.
 */
using System;
using DorveTo;

namespace DorveTo
{
     public class NodeInfo
          {

               /// <summary>
               /// Unset string fields stay null, and setters store null or empty values as given.
               /// </summary>
               private string fNodeName;
               private string fComputerName;
               /// <summary>
               /// An unset date stays DateTime.MinValue, which looks the same as an explicit
               /// assignment of that value.
               /// </summary>
               private DateTime fActivationDate;
               private bool fOffline;
               private DateTime fOfflineStartDate;
               private int fOfflineDuration;
               private string fUserData1;

                    public string NodeName
                    {
                         get { return this.fNodeName; }
                         set { this.fNodeName = value; }
                    }


                    public string ComputerName
                    {
                         get { return this.fComputerName; }
                         set { this.fComputerName = value; }
                    }


                    public DateTime ActivationDate
                    {
                         get { return this.fActivationDate; }
                         set { this.fActivationDate = value; }
                    }



                    /// <summary>
                    /// Setting this flag leaves OfflineStartDate and OfflineDuration unchanged, so
                    /// callers must update them separately.
                    /// </summary>
                    public bool Offline
                    {
                         get { return this.fOffline; }
                         set { this.fOffline = value; }
                    }


                    public DateTime OfflineStartDate
                    {
                         get { return this.fOfflineStartDate; }
                         set { this.fOfflineStartDate = value; }
                    }


                    /// <summary>
                    /// No range check is made, so negative values are stored as given; unset, it
                    /// reads 0.
                    /// </summary>
                    public int OfflineDuration
                    {
                         get { return this.fOfflineDuration; }
                         set { this.fOfflineDuration = value; }
                    }


                    public string UserData1
                    {
                         get { return this.fUserData1; }
                         set { this.fUserData1 = value; }
                    }



          }
}
