using UnityEngine;

public class BossBase
{
    public int ID, HP, Attack, Reward;

    public BossBase() { }
    public BossBase(int ID, int HP, int Attack, int Reward)
    {
        this.ID = ID;
        this.HP = HP;
        this.Attack = Attack;
        this.Reward = Reward;
    }

    public BossBase Clone()
    {
        // A shallow copy; all fields are ints, so the clone is independent.
        return (BossBase)this.MemberwiseClone();
    }
}
