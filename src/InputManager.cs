using UnityEngine;

/// <summary>
/// Input manager.
/// </summary>
public class InputManager : MonoBehaviour
{
	// Singleton instance
	private static InputManager instance;
	
	/// <summary>
	/// Held flags for each key, set on key down and cleared on key up, so a hold reads as
	/// continuous steering.
	/// </summary>
	private bool buttonRightPressed = false;
	private bool buttonLeftPressed = false;
	
	private bool ALTbuttonRightPressed = false;
	private bool ALTbuttonLeftPressed = false;
	
	// Buttons on PC
	private readonly KeyCode buttonRight = KeyCode.RightArrow;
	private readonly KeyCode buttonLeft = KeyCode.LeftArrow;
	private readonly KeyCode ALTbuttonRight = KeyCode.D;
	private readonly KeyCode ALTbuttonLeft = KeyCode.A;
	
	// Special para Eclair
	// En(FORÇAR ANDROID, interpretar acelerometro via android)
	public bool remotedebug_android = true;
	// En(FORÇAR IPHONE, interpretar o acelerometro via iphone)
	public bool remotedebug_iphone = true;
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static InputManager Instance {
		get{ return instance; }
	}
	
	void Awake()
	{
		// Fora do editor, desliga o remote debug
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
            remotedebug_android = false;
            remotedebug_iphone = false;
        }
		
        if (remotedebug_iphone && remotedebug_android) {
            Debug.LogWarning("RemoteDebug Activated to Two Platforms!");
        }
		
		// Initialize singleton
		instance = this;
		// Enable buttons
		buttonLeftPressed = false;
		buttonRightPressed  = false;
	}
	
	void Update()
	{
		// Verifica se algum botao foi pressionado
		if (!buttonLeftPressed){
			if (Input.GetKeyDown (buttonLeft)) {
				buttonLeftPressed = true;
			}	
		} else {
			if (Input.GetKeyUp (buttonLeft)){
				buttonLeftPressed = false;	
			}	
		}
		
		if (!buttonRightPressed){
			if (Input.GetKeyDown (buttonRight)) {
				buttonRightPressed = true;
			}	
		} else {
			if (Input.GetKeyUp (buttonRight)){
				buttonRightPressed = false;	
			}	
		}
		
		// ----------------------
		// ESQUERDO
		//-------------------------
		if (!ALTbuttonLeftPressed){
			if (Input.GetKeyDown (ALTbuttonLeft)) {
				ALTbuttonLeftPressed = true;
			}	
		} else {
			if (Input.GetKeyUp (ALTbuttonLeft)){
				ALTbuttonLeftPressed = false;	
			}	
		}
		
		
		// ----------------------
		// DIREITO
		//-------------------------
		if (!ALTbuttonRightPressed){
			if (Input.GetKeyDown (ALTbuttonRight)) {
				ALTbuttonRightPressed = true;
			}	
		} else {
			if (Input.GetKeyUp (ALTbuttonRight)){
				ALTbuttonRightPressed = false;	
			}	
		}
	}

	/// <summary>
	/// Gets any touch on.
	/// </summary>
	/// <returns>The any touch on.</returns>
	public bool GetAnyTouch()
	{
		// The Return key or a touch that began this frame.
		return Input.GetKeyDown(KeyCode.Return) || System.Array.Exists(Input.touches, t => t.phase == TouchPhase.Began);
	}
	
	/// <summary>
	/// Gets the touch on.
	/// </summary>
	/// <returns>The touch on.</returns>
	/// <param name="region">Region.</param>
	public bool GetTouchOn(Rect region)
	{	
		// Controle para reidentificar onde foi o touch
		bool touchFound = false;
		
		// Testa touch touches
		if (Input.touchCount > 0) {
			// Busca se o touch existe dentro da região
			for (int touchIndex = 0; !touchFound && touchIndex < Input.touchCount; touchIndex++) {
				if (Input.touches[touchIndex].phase == TouchPhase.Began) {
					// Verifica se o click foi no X
					if (Input.touches[touchIndex].position.x > region.xMin) {
						if (Input.touches[touchIndex].position.x < region.xMax) {
							// Verifica se foi no Y
							if (Input.touches[touchIndex].position.y > region.yMin) {
								if (Input.touches[touchIndex].position.y < region.yMax) {
									touchFound = true;
								}
							}
						}
					}
				}
			}
		} else if (Input.GetMouseButtonDown(0)) {
			// Testa o touch de uma coordenada só
			// Verifica se o click foi no X
			if (Input.mousePosition.x > region.xMin) {
				if (Input.mousePosition.x < region.xMax) {
					// Verifica se foi no Y
					if (Input.mousePosition.y > region.yMin) {
						if (Input.mousePosition.y < region.yMax) {
							touchFound = true;
							Debug.Log ("MousePosition:"+Input.mousePosition.ToString());
						}
					}
				}
			}
		}
		// Return the verification
		return touchFound;
	}
	
	/// <summary>
	/// Gets the right pressed.
	/// </summary>
	/// <returns>The right pressed.</returns>
	public bool GetRightPressed()
	{		
		return (buttonRightPressed || ALTbuttonRightPressed);
	}
	
	/// <summary>
	/// Gets the left pressed.
	/// </summary>
	/// <returns>The left pressed.</returns>
	public bool GetLeftPressed()
	{
		return (buttonLeftPressed || ALTbuttonLeftPressed);
	}
	
	/// <summary>
	/// Gets the accelerometer.
	/// </summary>
	/// <returns>The accelerometer.</returns>
	public float GetAccelerometer()
	{
		/// Especial / Para Android
		if (Application.platform == RuntimePlatform.Android || remotedebug_android) {
        	return UnityEngine.Input.acceleration.x;
		}
		/// Especial / Para IOS
		if (Application.platform == RuntimePlatform.IPhonePlayer || remotedebug_iphone) {
        	return UnityEngine.Input.acceleration.x;
    	}
		// Não tem acelerometro
		return 0;
	}
}
