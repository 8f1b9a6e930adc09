/*
 * Groups license records by customer and sorts each group into one of three kinds: a converted
 * trial, an unconverted trial, or a purchase without a trial. Along the way it keeps counts,
 * copies of rows and conversion periods. Load fetches licenses sorted by email, user and creation
 * date and walks them once, passing each dated row to PreAddStatRow. PreAddStatRow collects
 * consecutive rows that share an OrgID, or a SoldToUserID when there is no OrgID, and hands each
 * finished group to AddTrialConversion, which uses GetSelectedLicense to pick one trial row and
 * one purchase row. The counters, tables and AnalysisReport are shared state written by these
 * methods, so ConversionRate and the period figures only mean something after Load has run.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DorveTo
{
    /// <summary>
    /// Contains fields and methods related to analytics of trial conversions within a customer portal
    /// </summary>
    public class QlmTrialAnalytics
    {
        /// <summary>
        /// Load appends to this text and ClearAll does not reset it, so each new load adds to the
        /// report left by the last one.
        /// </summary>
        public string AnalysisReport { get; set; } // the analysis that was used to populate the fields below

        /// <summary>
        /// Counts dated rows whose lic_type_code contains "Trial". Rows with no readable
        /// DateCreated go to NumErrors instead.
        /// </summary>
        public int NumTrials { get; set; } = 0; // number of trial licenses
        public int NumPurchases { get; set; } = 0; // number of purchases in total
        public int NumUnconvertedTrials { get; set; } = 0; // number of trial licenses that did not convert to purchases
        public int NumPurchasesWithoutTrial { get; set; } = 0; // number of purchases that have no trials
        /// <summary>
        /// Adds the full number of trial rows in each converted group, so a customer with two trial
        /// rows adds 2.
        /// </summary>
        public int NumConvertedTrials { get; set; } = 0; // number of trial licenses that converted to purchases
        public int NumErrors { get; set; } = 0; // number of errornous licenses

        /// <summary>
        /// Percentage of trials that have converted to purchases
        /// </summary>
        public double ConversionRate
        {
            get
            {
                // The result is a fraction, not a percentage: 3 converted out of 12 trials gives
                // 0.25. With no trials it is -1, and with no converted trials it is 0.
                double nRateToSend = -1;
                try
                {
                    if (this.NumTrials == 0)
                        return -1; // avoids /0
                    if (this.NumConvertedTrials == 0)
                        return 0;
                    nRateToSend = (double)this.NumConvertedTrials / (double)this.NumTrials;
                }
                catch { }
                return nRateToSend;
            }
        }

        /// <summary>
        /// Set at the end of Load to the rounded total of conversion days divided by
        /// NumConvertedTrials.
        /// </summary>
        public int AverageConversionPeriod { get; set; } = 0; // the average period to convert trial licenses
        public int MinConversionPeriod { get; set; } = 0; // the minimum period to convert trial licenses
        public int MaxConversionPeriod { get; set; } = 0; // the maximum period to convert trial licenses
        public int NumTrialsAfterPurchase { get; set; } = 0; // number of trial licenses that were created after the first purchase was made
        public int NumPurchasesWithTrial { get; set; } = 0; // number of purchases that follow with the trial licenses

        /// <summary>
        /// When rows are loaded, Load replaces this table and the other two with empty clones of
        /// the loaded table's schema, so AddRows imports into matching columns.
        /// </summary>
        public DataTable ConvertedTrials { get; set; } = new DataTable(); // the Trial Licenses that were converted to purchases

        public DataTable UnConvertedTrials { get; set; } = new DataTable(); // the Trial Licenses that were not converted to purchases

        public DataTable PurchasesWithoutTrial { get; set; } = new DataTable(); // the Purchase Licenses that have no trial licenses

        /// <summary>
        /// Holds the data set parsed by the latest Load. It is null before then, or when the XML
        /// parser returns null.
        /// </summary>
        public DataSet dsTrials = null;

        private DateTime GetValueDate(DataRow dr, string fieldName)
        {
            // Any failed cast, such as a DBNull value or a missing column, leaves
            // DateTime.MinValue, which Load counts as an error.
            DateTime value = DateTime.MinValue;
            try
            {
                value = (DateTime)dr[fieldName];
            }
            catch
            {
            }
            return value; // allow for 0 value
        }

        /// <summary>
        /// Resets the counters and periods before a new Load. AnalysisReport, dsTrials and the
        /// three row tables are left unchanged.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                // fields
                NumTrials = 0;
                NumPurchases = 0;
                NumUnconvertedTrials = 0;
                NumPurchasesWithoutTrial = 0;
                NumConvertedTrials = 0;
                NumErrors = 0;

                NumTrialsAfterPurchase = 0;
                NumPurchasesWithTrial = 0;

                AverageConversionPeriod = 0;
                MinConversionPeriod = 0;
                MaxConversionPeriod = 0;
            }
            catch { }
        }

        /// <summary>
        /// Sorts one customer group into a bucket. If both rows are found and the purchase is not
        /// earlier than the trial, it is a conversion. If the purchase is earlier, it counts as a
        /// purchase without trial. A trial alone is unconverted, and a purchase alone is a purchase
        /// without trial. An empty group matches no branch and changes nothing. Every row of the
        /// group is copied into the chosen table, not only the two selected rows.
        /// </summary>
        private void AddTrialConversion(
            List<DataRow> customerLicenses,
            ref List<QlmTrialInfo> trialConversions,
            ref int totalConversionPeriod
            )
        {
            int numTrialLicenses, numPurchaseLicenses;

            string errorMessage;

            DataRow trialLicense;
            DataRow purchaseLicense;

            numTrialLicenses = 0;
            trialLicense = GetSelectedLicense(customerLicenses, true, out numTrialLicenses, out errorMessage);
            // A caught exception arrives through errorMessage and is counted, but the group is
            // still processed with whatever row was selected.
            if (!String.IsNullOrWhiteSpace(errorMessage))
            {
                NumErrors++;
                Console.WriteLine(errorMessage);
            }

            numPurchaseLicenses = 0;
            purchaseLicense = GetSelectedLicense(customerLicenses, false, out numPurchaseLicenses, out errorMessage);
            if (!String.IsNullOrWhiteSpace(errorMessage))
            {
                NumErrors++;
                Console.WriteLine(errorMessage);
            }

            if (trialLicense != null && purchaseLicense != null)
            {
                DateTime trialDate = GetValueDate(trialLicense, "DateCreated");
                DateTime purchaseDate = GetValueDate(purchaseLicense, "DateCreated");
                // Example: a trial created on day 10 and a purchase on day 40 give 30 days, which
                // is a conversion. The reverse order gives -30, and the group goes to
                // PurchasesWithoutTrial.
                TimeSpan conversionPeriod = purchaseDate - trialDate;

                // check timespan >= 0
                bool negativeDate = (conversionPeriod.TotalDays) < 0;
                if (!negativeDate)
                {
                    NumConvertedTrials += numTrialLicenses;
                    NumPurchasesWithTrial += numPurchaseLicenses;
                    AddRows(ConvertedTrials, customerLicenses);

                    QlmCustomerInfo customerInfo = new QlmCustomerInfo(purchaseLicense);
                    QlmTrialInfo te = new QlmTrialInfo(customerInfo, trialDate, purchaseDate);

                    trialConversions.Add(te);

                    // ConversionPeriod comes from QlmTrialInfo. A value of -1 is left out of the
                    // maximum, the minimum and the total.
                    int numDays = te.ConversionPeriod;

                    if (numDays != -1)
                    {
                        // A new maximum skips the minimum check. Only a value not above the
                        // current maximum is compared with MinConversionPeriod.
                        if (numDays > MaxConversionPeriod)
                        {
                            MaxConversionPeriod = numDays;
                        }
                        else
                        {
                            if (numDays <= MinConversionPeriod)
                            {
                                MinConversionPeriod = numDays;
                            }
                        }

                        // Adds one period for each converted group, while the divisor in Load
                        // counts every trial row of that group. One group of 30 days with 2 trial
                        // rows therefore gives an average of 15.
                        totalConversionPeriod += numDays;
                    }
                }
                else
                {
                    // purchase was made before the trial license
                    NumTrialsAfterPurchase += numTrialLicenses;
                    // Only groups whose purchase came before the trial reach this point, so their
                    // rows are copied into PurchasesWithoutTrial and not into ConvertedTrials.
                    NumPurchasesWithoutTrial += numPurchaseLicenses;
                    AddRows(PurchasesWithoutTrial, customerLicenses);
                }
            }
            else
            {
                // conversion not found
                if (trialLicense != null && purchaseLicense == null)
                {
                    // unconverted trial license
                    NumUnconvertedTrials += numTrialLicenses;
                    AddRows(UnConvertedTrials, customerLicenses);
                }
                else
                {
                    // purchase without trial license
                    if (trialLicense == null && purchaseLicense != null)
                    {
                        NumPurchasesWithoutTrial += numPurchaseLicenses;
                        AddRows(PurchasesWithoutTrial, customerLicenses);
                    }
                }
            }
        }

        /// <summary>
        /// ImportRow copies each row's values and state into dt. The source rows stay in dsTrials.
        /// </summary>
        private void AddRows(DataTable dt, List<DataRow> rows)
        {
            foreach (DataRow dr in rows)
            {
                dt.ImportRow(dr);
            }
        }

        /// <summary>
        /// Rows are grouped by customer only while they arrive in a run, so rows with the same
        /// OrgID that are not adjacent form separate groups. A non-negative orgID selects org mode,
        /// where the first row always flushes because previous_orgid starts at -1, but the list is
        /// still empty at that point. User mode ignores a change from a blank previous id, so its
        /// first row does not flush.
        /// </summary>
        private void PreAddStatRow(
            DataRow dr, int orgID, string userid, bool lastRow,
            ref int previous_orgid, ref string previous_userid,
            ref List<DataRow> customerLicenses,
            ref List<QlmTrialInfo> trialConversions,
            ref int totalConversionPeriod
            )
        {
            bool result;

            if (orgID >= 0) // org mode
            {
                // orgID will be different if the customer license was not in an org
                result = lastRow || (orgID != previous_orgid); // check current OrgID with previous (or last row)
                if (result)
                {
                    AddTrialConversion(customerLicenses, ref trialConversions, ref totalConversionPeriod);

                    customerLicenses.Clear(); // clear list

                    // On the final call dr is null, so after the flush the list holds only that
                    // null, and nothing processes it afterwards.
                    customerLicenses.Add(dr); // record this row first
                    previous_orgid = orgID;
                }
                else
                {
                    customerLicenses.Add(dr); // record this row
                    previous_orgid = orgID;
                }
            }
            else
            {
                // user mode
                result = lastRow || (userid != previous_userid && !String.IsNullOrWhiteSpace(previous_userid));
                if (result)
                {
                    AddTrialConversion(customerLicenses, ref trialConversions, ref totalConversionPeriod);

                    customerLicenses.Clear(); // clear list

                    customerLicenses.Add(dr); // record this row first
                    previous_userid = userid;
                }
                else
                {
                    customerLicenses.Add(dr); // record this row
                    previous_userid = userid;
                }
            }
        }

        /// <summary>
        /// Load trial conversion data from license database into memory
        /// </summary>
        /// <param name="license">license used to access the license database</param>
        /// <param name="filter">search text</param>
        public DataSet Load(
            QlmLicense license,
            string filter
            )
        {
            // Collects one QlmTrialInfo for each converted group, used for the report lines at the
            // end.
            var trialConversions = new List<QlmTrialInfo>();

            ClearAll();

            string msg = "";
            string err = "";

            string apply_filter = "";
            // A non-blank filter is added after " AND ", and the ORDER BY clause always follows
            // it.
            if (!String.IsNullOrWhiteSpace(filter))
            {
                apply_filter += " AND ";
                apply_filter += filter;
            }

            // this allows for non-returned licences at tail end of result list
            apply_filter += " ORDER BY Email, SoldToUserID, DateCreated";

            // msg receives the result as XML for QlmXmlUtils to parse. err is not checked here.
            license.GetDataSetEx2("", "0", apply_filter, -1, "",
                "", ref msg, out err);

            dsTrials = QlmXmlUtils.LoadDataSetFromXml(msg);
            if (dsTrials != null)
            {
                // If there is no table or no rows, the counters stay as ClearAll left them, the
                // tables and report keep their earlier contents, and dsTrials is still returned.
                if ((dsTrials.Tables.Count > 0) && (dsTrials.Tables[0].Rows.Count > 0))
                {
                    // initialise table columns
                    DataTable licenses = dsTrials.Tables[0];
                    ConvertedTrials = licenses.Clone();
                    UnConvertedTrials = licenses.Clone();
                    PurchasesWithoutTrial = licenses.Clone();

                    DataRowCollection rows = dsTrials.Tables[0].Rows;

                    AnalysisReport += String.Format("Total licenses loaded: {0}\n", dsTrials.Tables[0].Rows.Count);

                    bool found = (rows != null);
                    if (found)
                    {
                        // customer license table - when the org or user changes, licenses are added
                        List<DataRow> customerLicenses = new List<DataRow>();

                        string previous_userid = "";
                        int previous_orgid = -1;
                        int totalConversionPeriod = 0;
                        int orgID = -1;

                        string userid = "";

                        foreach (DataRow dr in rows)
                        {
                            // ReadInt gives -1 for a null or non-Int32 OrgID, which switches
                            // PreAddStatRow to user mode for this row.
                            orgID = ReadInt(dr, "OrgID");
                            userid = ReadString(dr, "SoldToUserID");
                            string licenseType = ReadString(dr, "lic_type_code");
                            DateTime dateCreated = GetValueDate(dr, "DateCreated");

                            // Rows without a readable creation date count only as errors. They are
                            // left out of the trial and purchase counts and out of the grouping.
                            if (dateCreated == DateTime.MinValue)
                            {
                                NumErrors++;
                            }
                            else
                            {
                                // Any type code containing "Trial" counts as a trial; every other
                                // dated row counts as a purchase.
                                if (licenseType.Contains("Trial"))
                                {
                                    NumTrials++;
                                }
                                else
                                {
                                    NumPurchases++;
                                }

                                PreAddStatRow(
                                        dr,
                                        orgID,
                                        userid,
                                        false, // lastRow
                                        ref previous_orgid, ref previous_userid,
                                        ref customerLicenses,
                                        ref trialConversions,
                                        ref totalConversionPeriod
                                );
                            }
                        }

                        // Flushes the last group. It passes the orgID and userid of the last row
                        // read, which may be a row that was skipped for having no date.
                        PreAddStatRow(
                                    null,
                                    orgID,
                                    userid,
                                    true, // lastRow
                                    ref previous_orgid, ref previous_userid,
                                    ref customerLicenses,
                                    ref trialConversions,
                                    ref totalConversionPeriod
                            );

                        bool found2 = NumConvertedTrials > 0;
                        if (found2)
                        {
                            // Example: 45 total days over 4 converted trials gives 11.25, which
                            // rounds to 11.
                            double f = (double)totalConversionPeriod / NumConvertedTrials;
                            AverageConversionPeriod = (int)Math.Round(f);
                        }
                        else
                        {
                            AverageConversionPeriod = 0;
                        }

                        AnalysisReport += String.Format("Trial/Purch={0}/{1}\n",
                            NumTrials, NumPurchases
                            );

                        // The pair labelled Unconverted/Bad reports NumUnconvertedTrials and
                        // NumPurchasesWithoutTrial.
                        AnalysisReport += String.Format("Converted Orgs/Users: {0}\tUnconverted/Bad={1}/{2}\n",
                            NumConvertedTrials,
                            NumUnconvertedTrials,
                            NumPurchasesWithoutTrial
                            );

                        AnalysisReport += String.Format("(errors={0})\n", NumErrors);

                        foreach (QlmTrialInfo te in trialConversions)
                        {
                            // Each line reports the span between the entry's DateUntil and
                            // MinorReleaseDate, including fractional days.
                            TimeSpan period = te.DateUntil - te.MinorReleaseDate;

                            AnalysisReport += String.Format("Product {0} Released={1}, Until {2}, took {3} days\n",
                            te.ProductName,
                            te.MinorReleaseDate.ToShortDateString(), te.DateUntil.ToShortDateString(),
                            period.TotalDays
                            );
                        }
                    }
                }
            }
            return dsTrials;
        }

        /// <summary>
        /// Returns an empty string for a null value or on any failure, such as a missing column, so
        /// callers can call Contains without a null check.
        /// </summary>
        private string ReadString(DataRow dr, string property)
        {
            string value = "";

            try
            {
                bool hasValue = !dr.IsNull(property);
                if (hasValue)
                {
                    value = dr[property].ToString();
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// The (int) unboxing works only for a stored Int32. A null value, a missing column or any
        /// other numeric type gives -1.
        /// </summary>
        private int ReadInt(DataRow dr, string property)
        {
            int value = -1;

            try
            {
                bool hasValue = !dr.IsNull(property);
                if (hasValue)
                {
                    value = (int)dr[property];
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Picks a trial row (trial true) or a purchase row (trial false) and counts every matching
        /// row in numLicenses. A trial is any code containing "Trial"; a purchase is any code not
        /// exactly equal to "Trial". earliestActDate is never reassigned, so every matching row
        /// dated after MinValue replaces value. The result is the last such row in list order,
        /// which is the latest one within a single user's sorted rows.
        /// </summary>
        private DataRow GetSelectedLicense(List<DataRow> customerLicenses, bool trial, out int numLicenses, out string errorMessage)
        {
            DataRow value = null;

            numLicenses = 0;
            errorMessage = "";

            DateTime earliestActDate = DateTime.MinValue;

            string li_code = "";

            foreach (DataRow li in customerLicenses)
            {
                li_code = li["lic_type_code"].ToString();

                bool found = (trial) ? li_code.Contains("Trial") : (li_code != "Trial");
                if (found)
                {
                    try
                    {
                        numLicenses++;

                        DateTime dateActivated = GetValueDate(li, "DateCreated");
                        bool isLater = earliestActDate < dateActivated;
                        if (isLater)
                        {
                            value = li;
                        }
                    }
                    catch (Exception err)
                    {
                        // Only the text of the last exception is kept, and rows that match later
                        // are still counted.
                        errorMessage = err.ToString();
                    }
                }
            }

            return value;
        }
    }
}
