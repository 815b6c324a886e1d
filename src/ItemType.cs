/// <summary>
/// What an item gives; the value is also the item's animation number. 1-4 are the bonuses in
/// wgObjItem's score table order, 10-13 the guns in its gun table order.
/// </summary>
public enum ItemType {
	Non = 0,
	Bonus500 = 1,
	Bonus1000 = 2,
	Bonus1500 = 3,
	Bonus5000 = 4,
	PowSGun = 10,
	PowMGun = 11,
	PowGGun = 12,
	PowLGun = 13,
	PowHatena = 14,
	Bomb = 15,
	ConvPow = 16,
}
