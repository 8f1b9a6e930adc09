namespace DorveTo
{
    /// <summary>Interface of DashboardInfo: dashboard totals.</summary>
    public interface IDashboardInfo
    {
        /// <summary>
        /// All counts are plain ints. A figure that was never set cannot be told apart from zero.
        /// </summary>
        int TotalOrders { get; set; }
        int TotalCustomers { get; set; }
        int TodaysOrders { get; set; }
        int YesterdaysOrders { get; set; }
        int RecentOrders { get; set; }
        int UpcomingRenewals { get; set; }
        int NonActivatedOrders { get; set; }
        int RecentActivations { get; set; }
        int RecentDeactivations { get; set; }
    }
}
