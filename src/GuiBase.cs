/// <summary>
/// Popups that other screens keep track of.
/// </summary>
public static class GuiBase {
    public static BuyScreenNew paymentWindow;
}
