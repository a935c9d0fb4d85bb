/// <summary>
/// The game's services, filled once by GameStart.
/// </summary>
public static class The {
    public static ProjectConfig config;
    public static Setup setup;
    public static PartnerSetup partnerSetup;
    public static PaymentService paymentService;
    public static RubySetup rubySetup;
    public static Campaigns campaigns;
    public static GameLogicAbstract gameLogicAbstract;
    public static GameKind gameKind;
}
