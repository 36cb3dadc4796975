/// <summary>
/// The game's zones; SaveScript uses their values as indexes into levelCount and unlockCount.
/// </summary>
public enum Zones {
	Act1,
	Act2
}
