using UnityEngine;

public class ObjectPool : MonoBehaviour {
	public GameObject InstangeObj1(Vector3 pos, Quaternion rot){ return null; }
	public GameObject InstangeObj2(Vector3 pos, Quaternion rot){ return null; }
	public GameObject InstangeObj3(Vector3 pos, Quaternion rot){ return null; }
	public GameObject InstangeObj4(Vector3 pos, Quaternion rot){ return null; }
	public GameObject InstangeObj5(Vector3 pos, Quaternion rot){ return null; }
	public GameObject InstangeObj6(Vector3 pos, Quaternion rot){ return null; }
	public void ObjDestroy3(GameObject obj){}
}
