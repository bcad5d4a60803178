/*
 * Creates the asset prefab that belongs to a primary state and returns its Grabber, so callers can
 * look up the prefab's children by name. Each request destroys the object made by the request
 * before it, and DestroyActiveAssetObject removes that object when no state needs it.
 */
using UnityEngine;

public class AssetManager : MonoBehaviour
{
	public static AssetManager Instance;
	public GameObject AudioCheckAssets;
	public GameObject CreditsLogosAssets;
	public GameObject CreditsGarnonoAssets;
	public GameObject CreditsEvtatorAssets;
	public GameObject CreditsTedAssets;
	public GameObject CreditsValdaNixAssets;
	public GameObject TitleAssets;
	public GameObject HappyHolidaysAssets;
	public GameObject HowToPlayAssets;
	public GameObject ResultsAssets;
	private GameObject _assetObject;


	private void Awake()
	{
		Instance = this;
	}


	public Grabber GetAssetGrabberForCurrentState()
	{
		// The state is read from SM_Primary.Instance at the moment of the call.
		return GetAssetGrabber(SM_Primary.Instance.state);
	}


	public Grabber GetAssetGrabber(PrimaryState state)
	{
		// Unity's Destroy takes effect at the end of the frame, so the old object is still present
		// until then.
		if (_assetObject)
			Destroy(_assetObject);

		// Each listed state maps to its own prefab field, which must be assigned in the inspector
		// or Instantiate gets nothing to copy.
		switch (state)
		{
			case PrimaryState.AudioCheck:
				_assetObject = (GameObject)Instantiate(AudioCheckAssets);
				break;
			case PrimaryState.CreditsLogos:
				_assetObject = (GameObject)Instantiate(CreditsLogosAssets);
				break;
			case PrimaryState.CreditsGarnono:
				_assetObject = (GameObject)Instantiate(CreditsGarnonoAssets);
				break;
			case PrimaryState.CreditsEvtator:
				_assetObject = (GameObject)Instantiate(CreditsEvtatorAssets);
				break;
			case PrimaryState.CreditsTed:
				_assetObject = (GameObject)Instantiate(CreditsTedAssets);
				break;
			case PrimaryState.CreditsValdaNix:
				_assetObject = (GameObject)Instantiate(CreditsValdaNixAssets);
				break;
			case PrimaryState.HappyHolidays:
				_assetObject = (GameObject)Instantiate(HappyHolidaysAssets);
				break;
			case PrimaryState.HowToPlay:
				_assetObject = (GameObject)Instantiate(HowToPlayAssets);
				break;
			case PrimaryState.Results:
				_assetObject = (GameObject)Instantiate(ResultsAssets);
				break;
			case PrimaryState.Title:
				_assetObject = (GameObject)Instantiate(TitleAssets);
				break;
		}

		return _assetObject.GetComponent<Grabber>();
	}


	public void DestroyActiveAssetObject()
	{
		if (_assetObject)
			Destroy(_assetObject);
	}
}
