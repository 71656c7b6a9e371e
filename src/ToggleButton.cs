/*
 * A button whose checked state may mirror a boolean field, read by reflection from the Source
 * component named by Component; a click flips the state and then re-reads that field.
 */
using UnityEngine;
using System;
using System.Reflection;

public sealed class ToggleButton : Button
{
    public GameObject Source;
    public string Component;
    public string Member;
    public bool Checked;	

    void Start() {												
		Reference();
	}
	public override void OnPressed () {
		SetButtonState(!Checked);
	}
	public override void OnRelease () {
		SetButtonState(Checked);
	}
	public override void OnClick (GameObject sender) {
		Checked = !Checked;
		
		base.OnClick(sender);

		// When the bound field is found, its value replaces the flipped state, so the button
		// follows the target rather than its own toggle.
		Reference();
	}
	protected override object GetParameter (string parameter) {
		
		if(string.IsNullOrEmpty(parameter)) {
			return Checked;
		}
	
		return parameter;
	}
	void Reference () {
		if(Source!=null) {
			Component component = Source.GetComponent(Component);
			
			if(component!=null) {
				FieldInfo field = component.GetType().GetField(Member);
                
				if(field!=null) {
					Checked = Convert.ToBoolean(field.GetValue(component));
				
					SetButtonState(Checked);
				}
			}
        }
	}
}
