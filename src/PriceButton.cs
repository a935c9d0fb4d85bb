using System;
using UnityEngine;

/// <summary>
/// Button with a text, a price and its currency icon; a click runs the action.
/// </summary>
public class PriceButton : MonoBehaviour {
    public UILabel priceLabel;
    public UILabel textLabel;
    public UISprite currencyIcon;

    private Action action;

    public void SetAction(Action action) {
        this.action = action;
    }

    public void SetPrice(int price, RewardType currency) {
        priceLabel.text = price.ToString();
        currencyIcon.spriteName = RewardHelper.GetRewardSpriteName(new Reward(currency, price));
    }

    public void SetText(string text) {
        textLabel.text = text;
    }

    public void OnClick() {
        if (action != null) {
            action();
        }
    }
}
