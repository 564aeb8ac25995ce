/*
 * Breaks the start sign like SignHandler does, with stronger pushes, then loads GameScene 1.5 s
 * later through the shared SceneController.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	public Rigidbody2D _rb1, _rb2;
	public SceneController _scene;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void BreakSign(Vector3 force)
    {

            _rb1.bodyType = RigidbodyType2D.Dynamic;
            _rb2.bodyType = RigidbodyType2D.Dynamic;

            // E.g. a force of 40 pushes each half with 40·3 + 100 = 220 sideways plus half the hit
            // force.
            _rb1.AddForce(-transform.right * (force.magnitude * 3 + 100) + force / 2);
            _rb2.AddForce(transform.right * (force.magnitude * 3 + 100) + force / 2);

        
        // Invoke finds Change by name, so renaming that method silently stops the scene change.
        Invoke("Change", 1.5f);
    }

    void Change()
    {
        _scene.ChangeScene("GameScene");
    }
    
}
