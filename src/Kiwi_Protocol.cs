/*
 * Declares plain data shapes for the server protocol, with no behavior: rankings, shop prices,
 * notices, messages, stock info and request bodies. RANKING, NOTICE, SEAL and MESSAGE use
 * properties; the other classes use public fields.
 */
using UnityEngine;

public class RANKING
{
    public int rank { get; set; }
    public int medal { get; set; }
    public string userId { get; set; }
    public string name { get; set; }
    public string iconImageUrl { get; set; }
    public int score { get; set; }
    public float percent { get; set; }
    /// <summary>
    /// Kept beside score so old and new values can be compared.
    /// </summary>
    public int scoreOld { get; set; }
}

public class CASH_LIST
{
    public string productId;
    public int price;
    public int count;
    public string bonusText;

}


public class PRICE_LIST
{
    public int price;
}

public class NOTICE
{
    public string id { get; set; }
    public string title { get; set; }
    public string content { get; set; }
}

public class SEAL
{
    public int kind { get; set; }
    public string date { get; set; }
    public string userId { get; set; }
}
public class MESSAGE
{
    public string id { get; set; }
    public string userId { get; set; }
    public string from { get; set; }
    public string title { get; set; }
    public string message { get; set; }
    public int rewardKind { get; set; }
    public int rewardDetail { get; set; }
    public int remainTime { get; set; }
}

public class STOCK_INFO
{
    public int kind;
    public int time;
    public int price;
    public int count;
    public int count_max;
    public int add;
}

public class REQUEST_BUY_BAG
{
    public int kind;
    public int count;
}

public class REQUEST_RECOMMEND_CODE_REWARD
{
    public string rcode;
}

public class REQUEST_COUPON
{
    public int itemKey;
    public string itemName;
    public int reward;
}

/// <summary>
/// The Android purchase path here sends SP.REQUEST_PURCHASE_ANDROID, not this class.
/// </summary>
public class REQUEST_PURCHASE_CASH
{
    public string signature;
    public string transactionData;
}

public class REQUEST_AD_REWARD
{
    public string rewardKey;
    public int quantity;
}

public class REQUEST_PICK_STOCK_INFO
{
    public int kind;
}

public class REQUEST_PICK_STOCK_INFO_SET
{
    public int kind;
}

public class REQUEST_MESSAGE_GET
{
    public string id;
}

public class REQUEST_COLLECT_REWARD
{
    public int kind;
}
public class REQUEST_STOCK_LIST_PAST
{
    public int kind;
}
