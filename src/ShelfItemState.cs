/// <summary>
/// A shelf slot is either empty or stocked, nothing else.
/// </summary>
enum ShelfItemState
{
	empty,
	stocked
}
