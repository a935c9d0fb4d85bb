using System;

/// <summary>
/// A special sale, valid until endTime.
/// </summary>
public class OfferData
{
    public DateTime endTime;
}
