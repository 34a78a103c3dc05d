/// <summary>
/// Two states a shelf item can be in: empty or stocked.
/// </summary>
public enum ShelfItemState
{
	empty,
	stocked
}
