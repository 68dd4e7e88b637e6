using System;

// The figures of one run. Coins and score are kept encoded, so that they cannot be found in memory
// by their value; the properties read and write them decoded.
public class PlayerFlags {
	private const int key = 0x5A3C96E1;
	public int _singleRoundCoin = key;
	public int _runScore = key;
	public float runDistance;
	public bool isDoubleCoin;

	public int singleRoundCoin {
		get { return _singleRoundCoin ^ key; }
		set { _singleRoundCoin = value ^ key; }
	}

	public float runScore {
		get { return BitConverter.Int32BitsToSingle(_runScore ^ key); }
		set { _runScore = BitConverter.SingleToInt32Bits(value) ^ key; }
	}

	public bool IsDoubleCoin {
		get { return isDoubleCoin; }
		set { isDoubleCoin = value; }
	}
}
