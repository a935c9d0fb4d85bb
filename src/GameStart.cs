using UnityEngine;

/// <summary>
/// The scene's start: fills The from the settings, loads the save, registers the popup views and
/// shows the first screen.
/// </summary>
public class GameStart : MonoBehaviour {
    private void Awake() {
        The.config = GetComponent<ProjectConfig>();
        ProjectConfig.Deserialize(Resources.Load<TextAsset>("ProjectConfig").text, The.config);
        The.setup = new SetupCod();
        The.partnerSetup = new PartnerSetup();
        The.rubySetup = new RubySetup();
        The.campaigns = new Campaigns();
        The.paymentService = new PaymentService();
        The.gameLogicAbstract = new GameLogic();
        Wealth.playerWealth = new ServerSynchronizedWealth();
        The.config.Prepare();
        Saves.LoadSaveOrCreateNew();
        PopupViews.RegisterAll();
    }

    private void Start() {
        CampaignSelectionScreen.ShowPopup(((Progress)Saves.current).campaign);
    }
}
