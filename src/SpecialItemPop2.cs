using UnityEngine;

/// <summary>
/// Popup 36: the package of 12_specialitem row 1 (items, gold, price), bought through the store as
/// package_2.
/// </summary>
public class SpecialItemPop2 : SpecialItemPop
{
	protected override int PackageRow { get { return 1; } }

	protected override ProductKind Product { get { return ProductKind.package_2; } }
}
