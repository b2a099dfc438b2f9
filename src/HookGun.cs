using UnityEngine;

public class HookGun : MonoBehaviour
{
    // Prefab for the mesh of the gun
    public GameObject GunMesh;

    // Instantiated gun
    GameObject _instantiedGun;


    void Equip()
    {

    }

    public void Dequip()
    {
        Destroy(_instantiedGun);
    }

    public void Drop()
    {

    }
    
    public void Rotate(float angle)
    {

    }

}
