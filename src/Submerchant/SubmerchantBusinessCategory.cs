namespace Sellaro.Weixin.Submerchant
{
    /// <summary>
    /// The explicit numbers are category ids sent to the API, not order, so changing them changes
    /// requests.
    /// </summary>
    public enum SubmerchantBusinessCategory
    {
        /// <summary>
        /// 服饰/鞋包
        /// </summary>
        ShoesAndGarments = 343,
        /// <summary>
        /// 酒店/景区/交通出行
        /// </summary>
        AirTicket = 493,
        /// <summary>
        /// 教育
        /// </summary>
        StationeryAndOfficeSupplies = 492,
        /// <summary>
        /// 酒店
        /// </summary>
        HotelIndustry = 491,
        /// <summary>
        /// 教育培训
        /// </summary>
        EducationIndustry = 490,
        /// <summary>
        /// 物流
        /// </summary>
        Logistics = 489,
        /// <summary>
        /// 数码/家电
        /// </summary>
        DigitalAppliance = 488,
        /// <summary>
        /// 母婴
        /// </summary>
        MaternalAndInfant = 487,
        /// <summary>
        /// 美妆
        /// </summary>
        Cosmetics = 486,
        /// <summary>
        /// 食品
        /// </summary>
        Food = 485,
        /// <summary>
        /// 综合商场 
        /// </summary>
        ComprehensiveMall = 484,
        /// <summary>
        /// 其他行业 
        /// </summary>
        OtherTradeIndustry = 494
    }
}
