/*
 * One purchasable gold pack, as read from the attributes of the pack XML.
 */
using UnityEngine;

public class BuyItemInfo
{
    public string Id;
    public string usd;
    public int golds;
    public int IsDisCount;
    public int discount;
    public int IsGetVip;
    public int freePer;
    public int initgolds;
    
}
