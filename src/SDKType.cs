/// <summary>
/// The SDK choices; None is 0, the default of an unset field.
/// </summary>
public enum SDKType {
	None,
	Qihoo,
	Baidu,
	WanDouJia
}
