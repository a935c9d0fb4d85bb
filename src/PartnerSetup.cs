/// <summary>
/// Holds the configuration of the partner the game runs for.
/// </summary>
public class PartnerSetup
{
    public PartnerConfig currentPartnerConfig = new PartnerConfig();
}
