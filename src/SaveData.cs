/*
 * Holds the player's saved state as public fields with starting values, and copies it to and from
 * a UserData object field by field. CopyTo and CopyFrom assign the same fields in both directions,
 * then rebuild the ring and neck lists through CopyRing and CopyNeck. Those methods pad the source
 * list to the row counts of CSVData's Ring and Neck tables before cloning it, so those tables
 * should be loaded before any copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveData
{
    public long coin;
    /// <summary>
    /// These counters start at 1 in a fresh save, not 0.
    /// </summary>
    public int power = 1;
    public int helmet = 1;
    public int shield = 1;
    public int armor = 1;
    public int boots = 1;
    public long totalAttack;
    public long coinOld;
    public long bestscore;
    public long bestscoreOld;
    public int bestspeed;
    public int bestcombo;
    public int bestdps;
    public int durability;
    public int durabilityOld;
    public int combo_grade = 1;
    public int reward_rate = 1;
    public float reward_time;
    public float recoveryTime;
    public float repairTime;
    public int boss_stage_old = 1;
    public int boss_stage = 1;
    public float clientVersion;
    public double serverTime;
    public double playTime;
    public double quitTime;
    public string lastSave = string.Empty;
    public bool isNotification = true;
    public bool isEffect = true;
    public bool isPurchase;
    public bool isReview;
    public bool isVibration;
    public bool isNoBanner;
    public bool is10x;
    
    /// <summary>
    /// Sound settings are kept as ints rather than bools, with 1 as the starting value.
    /// </summary>
    public int isBGM = 1;
    public int isSFX = 1;

    public List<RingData> ringList = new List<RingData>();
    public List<NeckData> neckList = new List<NeckData>();

    /// <summary>
    /// Any field added to this class must be assigned both here and in CopyFrom, or it is lost in
    /// the round trip.
    /// </summary>
    public void CopyTo(UserData data)
    {
        data.coin = coin;
        data.coinOld = coinOld;
        data.totalAttack = totalAttack;
        data.bestscore = bestscore;
        data.bestscoreOld =bestscoreOld;
        data.bestspeed = bestspeed;
        data.bestcombo = bestcombo;
        data.bestdps = bestdps;
        data.recoveryTime = recoveryTime;
        data.repairTime = repairTime;
        data.power = power;
        data.durability = durability;
        data.durabilityOld = durabilityOld;
        data.helmet = helmet;
        data.shield = shield;
        data.armor = armor;
        data.boots = boots;
        data.combo_grade = combo_grade;
        data.reward_rate = reward_rate;
        data.reward_time = reward_time;
        data.boss_stage_old = boss_stage_old;
        data.boss_stage = boss_stage;
        data.clientVersion = clientVersion;
        data.serverTime = serverTime;
        data.quitTime = quitTime;
        data.lastSave = lastSave;
     
        data.isReview = isReview;
        data.isNotification = isNotification;
        data.isEffect = isEffect;
        data.isVibration = isVibration;    
        data.isPurchase = isPurchase;    
        data.isNoBanner = isNoBanner;
        data.is10x = is10x;

        data.playTime = playTime;
        data.isBGM = isBGM;
        data.isSFX = isSFX;

        // Because ringList is the source here, this call also appends any missing ring entries to
        // this object's own list.
        CopyRing(ringList, data.ringList);
        CopyNeck(neckList, data.neckList);
    }
    public void CopyFrom(UserData data)
    {
        coin = data.coin;
        coinOld = data.coinOld;
        totalAttack = data.totalAttack;
        bestscore = data.bestscore;
        bestscoreOld = data.bestscoreOld;
        bestspeed = data.bestspeed;
        bestcombo = data.bestcombo;
        bestdps = data.bestdps;
        recoveryTime = data.recoveryTime;
        repairTime = data.repairTime;
        power = data.power;
        durability = data.durability;
        durabilityOld = data.durabilityOld;
        helmet = data.helmet;
        shield = data.shield;
        armor = data.armor;
        boots = data.boots;
        combo_grade = data.combo_grade;
        reward_rate = data.reward_rate;
        reward_time = data.reward_time;
        boss_stage_old = data.boss_stage_old;
        boss_stage = data.boss_stage;
        clientVersion = data.clientVersion;
        serverTime = data.serverTime;
        quitTime = data.quitTime;
        lastSave = data.lastSave;

        isReview = data.isReview;
        isNotification = data.isNotification;
        isEffect = data.isEffect;
        isVibration = data.isVibration;
        isPurchase = data.isPurchase;
        isNoBanner = data.isNoBanner;
        is10x = data.is10x;


        playTime = data.playTime;
        isBGM = data.isBGM;
        isSFX = data.isSFX;

        // Here data.ringList is the source, so the UserData's list is the one that gains the
        // padded entries.
        CopyRing(data.ringList, ringList);
        CopyNeck(data.neckList, neckList);
    }

    /// <summary>
    /// Clears the target, then adds a RingData(id, false) to the source for each ID from 1 to the
    /// Ring row count that the source lacks, then appends each source entry's Clone() to the
    /// target. With 3 rows and a source holding only ID 2, the source becomes [2, 1, 3] and the
    /// target gets clones in that order.
    /// </summary>
    public void CopyRing(List<RingData> from, List<RingData> to)
    {
        to.Clear();

        // GetListCount returns -1 for an unloaded table, so the padding loop is skipped and only
        // the existing entries are cloned.
        int count = CSVData.GetListCount(CSVData.KEY.Ring);
        
        for (int i = 0; i < count; ++i)
        {
            // IDs are 1-based, hence i + 1. An entry whose ID is above the row count is kept and
            // cloned unchanged.
            RingData ringData = from.Find(ring => ring.ID == i + 1);

            if (ringData == null)
            {
                // The entry goes into the source rather than the target, so the next loop clones
                // it and the caller's list keeps it.
                from.Add(new RingData(i + 1, false));                
            }
        }
        for (int i = 0; i < from.Count; ++i)
        {
            to.Add(from[i].Clone());
        }
    }

    /// <summary>
    /// Same padding and cloning as CopyRing, driven by the Neck table's row count.
    /// </summary>
    public void CopyNeck(List<NeckData> from, List<NeckData> to)
    {
        to.Clear();

        int count = CSVData.GetListCount(CSVData.KEY.Neck);

        for (int i = 0; i < count; ++i)
        {
            NeckData neckData = from.Find(neck => neck.ID == i + 1);

            if (neckData == null)
            {
                from.Add(new NeckData(i + 1, false));
            }
        }
        for (int i = 0; i < from.Count; ++i)
        {
            to.Add(from[i].Clone());
        }
    }
}
