// A shop item as the server describes it. The int after name and description is the price in
// coins, except for CoinInfo where it is the number of coins the pack gives.
public abstract class ItemInfo
{
	public readonly string Name;
	public readonly string Description;
	private readonly int priceOrAmount;

	protected ItemInfo(string name, string description, int priceOrAmount)
	{
		Name = name;
		Description = description;
		this.priceOrAmount = priceOrAmount;
	}

	public int GetPriceOrAmount()
	{
		return priceOrAmount;
	}

	public override string ToString()
	{
		return GetType().Name + "(" + Name + ", " + priceOrAmount + ")";
	}
}

// fields: name, description, price
public class WeaponInfo : ItemInfo
{
	public WeaponInfo(string name, string description, int price) : base(name, description, price)
	{
	}
}

// fields: name, description, price, MaxHealth, StompDamage, HoverDistance
// (suits set MaxHealth, boards set StompDamage and HoverDistance)
public class GizmoInfo : ItemInfo
{
	public readonly int MaxHealth;
	public readonly int StompDamage;
	public readonly float HoverDistance;

	public GizmoInfo(string name, string description, int price, int maxHealth, int stompDamage, float hoverDistance)
		: base(name, description, price)
	{
		MaxHealth = maxHealth;
		StompDamage = stompDamage;
		HoverDistance = hoverDistance;
	}

	public override string ToString()
	{
		return base.ToString() + " health " + MaxHealth + ", stomp " + StompDamage + ", hover " + HoverDistance;
	}
}

// fields: name, description, price
public class AmmoInfo : ItemInfo
{
	public AmmoInfo(string name, string description, int price) : base(name, description, price)
	{
	}
}

// fields: name, description, base price, Multiplier (the shop scales the price by level)
public class UpgradeInfo : ItemInfo
{
	public readonly int Multiplier;

	public UpgradeInfo(string name, string description, int price, int multiplier) : base(name, description, price)
	{
		Multiplier = multiplier;
	}

	public override string ToString()
	{
		return base.ToString() + " x" + Multiplier;
	}
}

// fields: name, description, coin amount
public class CoinInfo : ItemInfo
{
	public CoinInfo(string name, string description, int amount) : base(name, description, amount)
	{
	}
}
