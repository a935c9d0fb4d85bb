/// <summary>
/// Ruby packs sold in the shop; the name is the store's product id.
/// </summary>
public enum PurchaseKind
{
    None,
    RubyPack1,
    RubyPack2,
    RubyPack3,
    RubyPack4,
    RubyPack5,
    RubyPack6
}

public enum PurchaseType
{
    RubyPurchase
}
