/// <summary>
/// The layer being dug: its info from the planet timeline and the hp it has left.
/// </summary>
public class DirtLayerLogic
{
	private PlanetLayerInfo mLayerInfo = new PlanetLayerInfo();
	private double mCurHp;

	/// <summary>
	/// Starts the layer at full hp.
	/// </summary>
	public void SetLayer(PlanetTimeline planetTimeline, int layerId)
	{
		planetTimeline.GetLayerInfo(layerId, ref mLayerInfo);
		mCurHp = mLayerInfo.hp;
	}

	/// <summary>
	/// Wears the layer down; true once it is cleared.
	/// </summary>
	public bool ApplyDamage(double damage)
	{
		mCurHp -= damage;
		return mCurHp <= 0;
	}

	public PlanetLayerInfo layerInfo { get { return mLayerInfo; } }
	public double curHp { get { return mCurHp; } }
	public double moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers { get { return mLayerInfo.moneyRawValueNoMultipliers; } }
}
