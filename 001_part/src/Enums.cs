/// <summary>
/// Names in BoundsType and the texture enums may be matched by name or order elsewhere, so renaming
/// or reordering can change behaviour.
/// </summary>
public enum PowerUpType { MultiBolt, MegaBolt, Energy, EnergyBatt, Magnet, Random };

public enum PickUpType { Invinsibility, Rocket, SingleBolt, MegaBolt, Hover, Energy, Gear, EnergyBall };

public enum BulletType { Single, Double, Triple, Cannon, Animated };

public enum PlatformType { IPhonePlayer, Android, AndroidOrIPhone, Mobile };

public enum DeviceType { IPhonePlayer, Android, WebPlayer, AndroidOrIPhone, Mobile };

public enum BorderDirection { RIGHT, LEFT };

public enum TextureType { _MainTex, _BumpMap, _LightMap, _Cube, _ParticleTexture };

public enum TextureType1 { _MainTex, _BumpMap, _LightMap, _Cube, _ParticleTexture };

//Field of View types.  Used by the camera control to determin the best height of the level for the device
public enum FOVDeviceType { None, IPhone, iPad, Android, AndroidWide };

public enum DisplayType { Seconds, Tenths, Hundreths, MinutesWithSeconds, MinutesWithTenths, MinutesWithHundreths };

public enum TimerType { CountDown, CountUp };

//Coordinate system for the Gui
public enum BoundsType
{
	Center,
	CenterRight,
	CenterLeft,
	TopRight,
	TopCenter,
	TopLeft,
	BottomRight,
	BottomCenter,
	BottomLeft,
}
