/*
 * Sets up the ragdoll's 2D hinge joints from marker objects placed in its hierarchy. Start first
 * walks every child transform and caches the local position of each marker it knows by exact name.
 * It then walks every child HingeJoint2D and, by the joint's object name, sets its anchor and
 * connected anchor from those cached positions. Each arm and leg is a three-link chain, and the
 * first pass must finish before the second reads the cached values.
 */
using UnityEngine;

public class InitRagDoll : MonoBehaviour {

	/// <summary>
	/// One field per named marker. A field whose marker is never found keeps its default of
	/// Vector2.zero, and that zero is then used as a joint anchor.
	/// </summary>
	private Vector2	_rightLegAnchor;
	private Vector2	_rightLegTopAnchor1;
	private Vector2 	_rightLegTopAnchor2;
	private Vector2 	_rightLegBottAnchor1;
	private Vector2 	_rightLegBottAnchor2;
	private Vector2 	_rightLegFootAnchor;
	private Vector2 	_leftLegAnchor;
	private Vector2 	_leftLegTopAnchor1;
	private Vector2 	_leftLegTopAnchor2;
	private Vector2 	_leftLegBottAnchor1;
	private Vector2 	_leftLegBottAnchor2;
	private Vector2 	_leftLegFootAnchor;
	private Vector2 	_rightArmAnchor;
	private Vector2 	_rightArmTopAnchor1;
	private Vector2 	_rightArmTopAnchor2;
	private Vector2 	_rightArmBottomAnchor1;
	private Vector2 	_rightArmBottomAnchor2;
	private Vector2 	_rightArmHandAnchor;
	private Vector2 	_leftArmAnchor;
	private Vector2 	_leftArmTopAnchor1;
	private Vector2 	_leftArmTopAnchor2;
	private Vector2 	_leftArmBottomAnchor1;
	private Vector2 	_leftArmBottomAnchor2;
	private Vector2 	_leftArmHandAnchor;

	void Start () {

		// GetComponentsInChildren includes this object's own transform and, by default, only
		// active objects, so markers on inactive objects are not read. Names must match exactly,
		// including the leading underscore and the case.
		Transform[] trans = GetComponentsInChildren<Transform>();
		foreach(Transform t in trans){
			// These are localPosition values, relative to each marker's parent. HingeJoint2D reads
			// anchor in its own body's local space and connectedAnchor in the connected body's, so
			// each marker should sit directly under the matching segment. If two markers share a
			// name, the last one visited wins.
			if(t.gameObject.name == "_RightLegAnchor"){
				_rightLegAnchor = t.localPosition;
			}
			else if(t.gameObject.name == "_RightLegTopAnchor1"){
				_rightLegTopAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightLegTopAnchor2"){
				_rightLegTopAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightLegBottAnchor1"){
				_rightLegBottAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightLegBottAnchor2"){
				_rightLegBottAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightLegFootAnchor"){
				_rightLegFootAnchor = t.localPosition;
			}
			// Starting a new if chain here changes nothing, because all the names differ and at
			// most one branch in the loop body can match a given transform.
			if(t.gameObject.name == "_LeftLegAnchor"){
				_leftLegAnchor = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftLegTopAnchor1"){
				_leftLegTopAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftLegTopAnchor2"){
				_leftLegTopAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftLegBottAnchor1"){
				_leftLegBottAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftLegBottAnchor2"){
				_leftLegBottAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftLegFootAnchor"){
				_leftLegFootAnchor = t.localPosition;
			}
			else if(t.gameObject.name == "_RightArmAnchor"){
				_rightArmAnchor = t.localPosition;
			}
			else if(t.gameObject.name == "_RightArmTopAnchor1"){
				_rightArmTopAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightArmTopAnchor2"){
				_rightArmTopAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightArmBottomAnchor1"){
				_rightArmBottomAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightArmBottomAnchor2"){
				_rightArmBottomAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_RightArmHandAnchor"){
				_rightArmHandAnchor = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftArmAnchor"){
				_leftArmAnchor = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftArmTopAnchor1"){
				_leftArmTopAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftArmTopAnchor2"){
				_leftArmTopAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftArmBottomAnchor1"){
				_leftArmBottomAnchor1 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftArmBottomAnchor2"){
				_leftArmBottomAnchor2 = t.localPosition;
			}
			else if(t.gameObject.name == "_LeftArmHandAnchor"){
				_leftArmHandAnchor = t.localPosition;
			}

		}

		// The joint's object name decides which pair of markers it takes. anchor is the pivot on
		// the joint's own segment, and connectedAnchor is the point cached from the segment above
		// it. Joints with other names keep their values, and no connected body is set here.
		HingeJoint2D[] joints = GetComponentsInChildren<HingeJoint2D>();
		foreach(HingeJoint2D joint in joints){
			if(joint.gameObject.name == "Skater_LegRightTop"){
				joint.anchor = _rightLegTopAnchor1;
				joint.connectedAnchor = _rightLegAnchor;
			}
			else if(joint.gameObject.name == "Skater_RightLegBottom"){
				joint.anchor = _rightLegBottAnchor1;
				joint.connectedAnchor = _rightLegTopAnchor2;
			}
			else if(joint.gameObject.name == "Skater_RightLegFoot"){
				joint.anchor = _rightLegFootAnchor;
				joint.connectedAnchor = _rightLegBottAnchor2;
			}
			// For example, Skater_LeftLegBottom pivots at _LeftLegBottAnchor1 and attaches at the
			// position cached from _LeftLegTopAnchor2. Hand and foot joints continue each chain
			// from the lower segment's second marker.
			if(joint.gameObject.name == "Skater_LegLeftTop"){
				joint.anchor = _leftLegTopAnchor1;
				joint.connectedAnchor = _leftLegAnchor;
			}
			else if(joint.gameObject.name == "Skater_LeftLegBottom"){
				joint.anchor = _leftLegBottAnchor1;
				joint.connectedAnchor = _leftLegTopAnchor2;
			}
			else if(joint.gameObject.name == "Skater_LeftLegFoot"){
				joint.anchor = _leftLegFootAnchor;
				joint.connectedAnchor = _leftLegBottAnchor2;
			}
			else if(joint.gameObject.name == "Skater_ArmRightTop"){
				joint.anchor = _rightArmTopAnchor1;
				joint.connectedAnchor = _rightArmAnchor;
			}
			else if(joint.gameObject.name == "Skater_ArmRightBottom"){
				joint.anchor = _rightArmBottomAnchor1;
				joint.connectedAnchor = _rightArmTopAnchor2;
			}
			else if(joint.gameObject.name == "Skater_ArmRightHand"){
				joint.anchor = _rightArmHandAnchor;
				joint.connectedAnchor = _rightArmBottomAnchor2;
			}
			else if(joint.gameObject.name == "Skater_ArmLeftTop"){
				joint.anchor = _leftArmTopAnchor1;
				joint.connectedAnchor = _leftArmAnchor;
			}
			else if(joint.gameObject.name == "Skater_ArmLeftBottom"){
				joint.anchor = _leftArmBottomAnchor1;
				joint.connectedAnchor = _leftArmTopAnchor2;
			}
			else if(joint.gameObject.name == "Skater_ArmLeftHand"){
				joint.anchor = _leftArmHandAnchor;
				joint.connectedAnchor = _leftArmBottomAnchor2;
			}
		}
	}

	void Update () {
	
	}
}
