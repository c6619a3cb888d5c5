/// <summary>
/// Holds one lock setting per HUD control, each created on construction so none starts null.
/// </summary>
[System.Serializable]
public class ButtonStatus
{
	public ButtonstoLock Up = new ButtonstoLock ();
	public ButtonstoLock Down = new ButtonstoLock ();
	public ButtonstoLock Left = new ButtonstoLock ();
	public ButtonstoLock Right = new ButtonstoLock ();
	public ButtonstoLock Brake = new ButtonstoLock ();
}
