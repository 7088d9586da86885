/*
 * Plain data holder for one store product, filled through setters and read through getters;
 * Pay_ToPopup reads its price and start time.
 */
using UnityEngine;

public class Product_Pay {
    private string productID = string.Empty;
    /// <summary>
    /// Kept as a whole number; Pay_ToPopup divides it by 1,000,000 to get the amount it shows.
    /// </summary>
    private long price;
    private string price_amount_micros = string.Empty;
    private string price_currency_code = string.Empty;
    private string title = string.Empty;
    private string description = string.Empty;
    //总数量
    private int allCount = -1;
    //每天的数量
    private int dayCount = -1;
    //提示开始时间
    private int CND_Start_time;

    /// <summary>
    /// Until this is called the start time is 0, and Pay_ToPopup adds the reward hours to this
    /// value to find when the offer window ends.
    /// </summary>
    public void setCND_Start_time (int time) {
        this.CND_Start_time = time;
    }

    /// <summary>
    /// Both counts are always set together; until this is called, each reads -1.
    /// </summary>
    public void setCount (int all, int day) {
        this.allCount = all;
        this.dayCount = day;
    }

    public void SetProductID (string value) {
        productID = value;
    }

    public void SetPrice (long value) {
        price = value;
    }

    public void SetPrice_amount_micros (string value) {
        price_amount_micros = value;
    }

    public void SetPrice_currency_code (string value) {
        price_currency_code = value;
    }

    public void SetTitle (string value) {
        title = value;
    }

    public void SetDescription (string value) {
        description = value;
    }

    //获取开始时间
    public int GetCND_Start_time () {
        return CND_Start_time;
    }

    public string GetProductID () {
        return productID;
    }

    public long GetPrice () {
        return price;
    }

    public string GetPrice_amount_micros () {
        return price_amount_micros;
    }

    public string GetPrice_currency_code () {
        return price_currency_code;
    }

    public string GetTitle () {
        return title;
    }

    public string GetDescription () {
        return description;
    }

    public int GetAllCount () {
        return allCount;
    }

    public int GetDayCount () {
        return dayCount;
    }
}
