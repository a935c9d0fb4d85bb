using System;

/// <summary>
/// The current special sale, reported only while it lasts.
/// </summary>
public static class SpecialSaleManager {
    public static OfferData offer;

    public static OfferData ActiveOffer() {
        if (offer != null && offer.endTime > DateTime.Now) {
            return offer;
        }
        return null;
    }
}
