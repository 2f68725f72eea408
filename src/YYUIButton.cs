/*
 * Swaps its background sprite by button state on top of UIButton: one sprite each for disabled,
 * enabled, pressed and hovered. Each override calls the base handler first. Enabling or disabling
 * the component also sets isEnabled. Press and hover changes apply only while isEnabled is true,
 * and releasing or leaving restores the enabled sprite.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/YYUIButton")]
public class YYUIButton : UIButton
{
	public UISprite background;
	
    public string backgroundOnDisabled;

	public string backgroundOnEnabled;
	
	public string backgroundOnPressed;

    public string backgroundOnHover;

    public Animation animationOnPressed;

    public Animation animationOnHover;

	
	/// <summary>
	/// Disabling the component also marks the button not enabled, so later press and hover events
	/// leave the disabled sprite in place.
	/// </summary>
	protected override void OnDisable ()
	{
		base.OnDisable ();

        isEnabled = false;
		
		if (backgroundOnDisabled != null && background != null)
		{
			background.spriteName = backgroundOnDisabled;
		}
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable();

        isEnabled = true;

		if (backgroundOnEnabled != null && background != null)
		{
			background.spriteName = backgroundOnEnabled;
		}
	}
	
	/// <summary>
	/// Releasing restores the enabled sprite, not the hover sprite, even if the pointer is still
	/// over the button.
	/// </summary>
	protected override void OnPress (bool isPressed)
	{
		base.OnPress(isPressed);

        if (isEnabled)
        {
		    if (isPressed)
		    {
                if (backgroundOnPressed != null && background != null)
                {
                    background.spriteName = backgroundOnPressed;
                }
		    }
            else
            {
                if (backgroundOnEnabled != null && background != null)
                {
                    background.spriteName = backgroundOnEnabled;
                }
            }
        }
	}

	/// <summary>
	/// Leaving restores the enabled sprite. While disabled, hover events leave the sprite
	/// unchanged.
	/// </summary>
	protected override void OnHover (bool isOver)
	{
		base.OnHover(isOver);

        if (isEnabled)
        {
		    if (isOver)
		    {
                if (backgroundOnHover != null && background != null)
                {
                    background.spriteName = backgroundOnHover;
                }
		    }
            else
            {
                if (backgroundOnEnabled != null && background != null)
                {
                    background.spriteName = backgroundOnEnabled;
                }
            }
        }
	}
}
