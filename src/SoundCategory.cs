/// <summary>
/// What a sound is, for the per-category volume and stop. SoundManager files every id below 0x1000
/// under BGM and every other id under SE.
/// </summary>
public enum SoundCategory
{
	SE,
	BGM,
}
