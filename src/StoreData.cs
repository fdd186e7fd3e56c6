/*
 * Holds one store entry built from a market table row. Init copies the row, casts market_type to
 * the shop type and keeps the unlock level.
 */
using System;
using static g.txt.TXTFactory;

public class StoreData
{
    public TXTmarketmanager mm;
    public ShopData.ShopType storeType;

    public DateTime openTime;
    public DateTime closeTime;

    public bool hasLimitTimeOpen;

    public int unlockLevel;

    public void Init(TXTmarketmanager mm)
    {
        this.mm = mm;
        storeType = (ShopData.ShopType)mm.market_type;
        this.unlockLevel = mm.unlock_level;

        // An empty or "0" open time means no time window, and both times are left unset. Otherwise
        // both times are parsed with the invariant culture.
        if (mm.open_time == string.Empty || mm.open_time == "0")
        {
            this.hasLimitTimeOpen = false;
        }
        else
        {
            this.hasLimitTimeOpen = true;
            this.openTime = Convert.ToDateTime(mm.open_time, System.Globalization.CultureInfo.InvariantCulture);
            this.closeTime = Convert.ToDateTime(mm.close_time, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
