/*
 * Holds a customer's trial start and purchase dates and derives how many whole days the trial took
 * to convert into a purchase. Both dates start at DateTime.MinValue, which ConversionPeriod treats
 * as unset, and the read-only aliases return the same two fields as the main properties.
 */
using System;

namespace DorveTo
{
    public class QlmTrialInfo
    {
        public QlmTrialInfo(IQlmCustomerInfo customerInfo,
                            DateTime trialDate, DateTime purchaseDate)
        {
            this.customerInfo = customerInfo;
            this.trialDate = trialDate;
            this.purchaseDate = purchaseDate;
        }

        public IQlmCustomerInfo CustomerInfo
        {
            get
            {
                return customerInfo;
            }
            set { customerInfo = value; }
        }
        public DateTime TrialDate
        {
            get
            {
                return trialDate;
            }
            set { trialDate = value; }
        }

        public DateTime PurchaseDate
        {
            get
            {
                return purchaseDate;
            }
            set { purchaseDate = value; }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// The date the trial started.
        /// </summary>
        public DateTime MinorReleaseDate
        {
            get { return trialDate; }
        }

        /// <summary>
        /// The date the trial ended in a purchase.
        /// </summary>
        public DateTime DateUntil
        {
            get { return purchaseDate; }
        }

        public int ConversionPeriod
        {
            get
            {
                // A date still at MinValue counts as missing, so the result is -1.
                if (trialDate != DateTime.MinValue && purchaseDate != DateTime.MinValue)
                {
                    TimeSpan timeSpan = purchaseDate - trialDate;
                    // The cast truncates: a purchase 10.5 days after the trial start gives 10,
                    // half a day later gives 0, and a purchase on or before the start gives -1.
                    if (timeSpan.TotalDays > 0)
                    {
                        return (int)timeSpan.TotalDays;
                    }
                }
                return -1;
            }
        }

        private IQlmCustomerInfo customerInfo = null;
        private DateTime trialDate = DateTime.MinValue;
        private DateTime purchaseDate = DateTime.MinValue;
    }
}
