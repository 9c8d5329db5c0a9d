/*
 * Declares the messages about player data: coins collected, lost, saved or regenerated, retries
 * bought, the last stage passed, opening a link, and power-ups bought, reset, consumed, collected
 * or upgraded. Only BuyPowerUp, ConsumePowerUp and PowerUpUpgraded expose their values, through
 * properties with private setters. The rest keep their arguments in private fields or are empty.
 */
using System;
using UnityEngine;

public class CoinCollected
{
	private Collectables _collectable;
	private int _coinMagnetLevel;
	
	public CoinCollected(Collectables s, int coinMagnetLevel) { }
}

public class BrandedCoinCollected
{
	private Collectables _collectable;
	private int _coinMagnetLevel;
	
	public BrandedCoinCollected(Collectables s, int coinMagnetLevel) { }
}

public class CoinsLost
{
	private int _count;
    
    public CoinsLost(int count) { _count = count; }
}

/// <summary>
/// Pairs the count with the checkpoint given at construction.
/// </summary>
public class CoinsSaved
{
	private int _count;
    private safezone _checkpoint;
    
    public CoinsSaved(int count, safezone checkpoint)
    { _count = count; _checkpoint = checkpoint; }
}

public class CoinsRegenerated
{
    private int _count;

    public CoinsRegenerated(int count) { _count = count; }
}

public class CoinsRegeneratedCollect
{
    public CoinsRegeneratedCollect() { }
}

public class CoinsRegenerateCheckReady
{
    public CoinsRegenerateCheckReady() { }
}

public class RetriesBought
{
    public RetriesBought() { }
}

public class LastStagePassed
{
    /// <summary>
    /// Stores whether all content has been played, as passed to the constructor.
    /// </summary>
    private bool _allPlayed;
    public LastStagePassed(bool allContentPlayed) { _allPlayed = allContentPlayed; }
}

/// <summary>
/// Keeps the link, the name of the button that opened it and its destination, exactly as given.
/// </summary>
public class OpenLink {
	private string _url;
	private string _button;
	private string _destination;
	public OpenLink(string url, string buttonName, string dest) { _url = url; _button = buttonName; _destination = dest; }
}

/// <summary>
/// Carries the power-up type and its price; both are fixed at construction.
/// </summary>
public class BuyPowerUp
{
    public BuyPowerUp(PowerUpType type, int cost)
    {
        Type = type;
        Cost = cost;
    }

    public PowerUpType Type { get; private set; }
    public int Cost { get; private set; }
}


public class ResetPowerUps
{
    public ResetPowerUps() {}
}


/// <summary>
/// Names the power-up type being used up.
/// </summary>
public class ConsumePowerUp
{
    public ConsumePowerUp(PowerUpType type)
    {
        Type = type;
    }

    public PowerUpType Type { get; private set; }
}

public class PowerUpCollected
{
	private Collectables _collectable;
	
	public PowerUpCollected(Collectables c) { }
}

public class TreasureCollected
{
	private int _coins;
	private int _bolts;
	
	public TreasureCollected(int coins, int bolts) { }
}
public class BrandedBonusCollected
{
	public BrandedBonusCollected() { }
}
public class UpdatePowerUps
{
    public UpdatePowerUps() {}
}

public class PowerUpUpgraded
{
    public PowerUpUpgraded(PowerUpType type)
    {
        Type = type;
    }

    public PowerUpType Type { get; private set; }
}
