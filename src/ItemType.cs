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
