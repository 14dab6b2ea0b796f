/// <summary>
/// Number ranges group the products: gold 1 to 6, free_ads 100, packages 201 to 204.
/// </summary>
public enum ProductKind
{
    // cash
    gold_1 = 1,
    gold_2 = 2,
    gold_3 = 3,
    gold_4 = 4,
    gold_5 = 5,
    gold_6 = 6,


    // other
    free_ads = 100,

    // package
    package_1 = 201,
    package_2 = 202,
    package_3 = 203,
    package_4 = 204,
}
