/*
 * Money resource that passes fixed quality and coin sprite names to ResourceData.
 */
using UnityEngine;

public class MoneyData : ResourceData
{
    public MoneyData(int count)
        :base(count,"equipicon_blue","icon_coin")
    {
    }
}
