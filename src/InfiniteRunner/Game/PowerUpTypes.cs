namespace InfiniteRunner.Game
{
	// In the power-up panel's order: 0 armor, 1 speed, 2 multiplier, 3 magnet.
	public enum PowerUpTypes { Invincibility, SpeedIncrease, DoubleCoin, CoinMagnet }
}
