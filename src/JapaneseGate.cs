/*
 * Opens a gate from up to two sources: a PushGroundButton on activator and a SwitchActivator swa.
 * Update copies their state into activated. FixedUpdate then fades the sprite to transparent and
 * turns the collider off when activated, or does the reverse when invertUsage is set. The collider
 * switches at once, while the alpha eases by a deltaTime*speed fraction each step.
 */
using UnityEngine;

public class JapaneseGate : MonoBehaviour
{

	public GameObject activator;
	private PushGroundButton activatorScript;
	public SwitchActivator swa;
	private SpriteRenderer selfRenderer;
	private BoxCollider2D selfCollider;

	public float speed;
	private bool activated;

	public bool invertUsage;

	// Use this for initialization
	void Start ()
	{
		// activator is optional, and without it only swa drives the gate.
		if(activator != null)
		{
			activatorScript = activator.GetComponent<PushGroundButton>();
		}

		selfRenderer = GetComponent<SpriteRenderer>();
		selfCollider = GetComponent<BoxCollider2D>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(activatorScript != null)
		{
			if(activatorScript.pushed)
			{
				activated = true;
			}
			else
			{
				activated = false;
			}
		}

		// When both sources are set, swa is checked last, so it decides activated.
		if(swa != null)
		{
			if(swa.activated)
			{
				activated = true;
			}
			else
			{
				activated = false;
			}
		}
	}

	void FixedUpdate()
	{
		if(!invertUsage)
		{
			if(activated)
			{
				selfRenderer.color = Color.Lerp (selfRenderer.color, new Color32(255,255,255,0), Time.deltaTime*speed);
				selfCollider.enabled = false;
			}
			else
			{
				selfRenderer.color = Color.Lerp (selfRenderer.color, new Color32(255,255,255,255), Time.deltaTime*speed);
				selfCollider.enabled = true;
			}
		}
		else
		{
			if(activated)
			{
				selfRenderer.color = Color.Lerp (selfRenderer.color, new Color32(255,255,255,255), Time.deltaTime*speed);
				selfCollider.enabled = true;
			}
			else
			{
				selfRenderer.color = Color.Lerp (selfRenderer.color, new Color32(255,255,255,0), Time.deltaTime*speed);
				selfCollider.enabled = false;
			}
		}
	}
}
