// The paid products, from 1, in the order of LTUIInterface's chargeCash, chargeNum and propsName.
public enum ChargeID {
	UnlockRole5 = 1,
	Resurrection,
	UpgradeRole2_3,
	UpgradeRoleMax,
	DoubleCoin,
	Diamond20,
	Diamond70,
	Diamond180,
	Diamond600,
	Gold10000,
	Gold30000,
	Gold60000,
	GiftBox
}
