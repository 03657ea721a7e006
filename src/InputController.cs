using UnityEngine;

/// <summary>
/// Tells taps from drags: IsTouchHandled is true once the current touch has moved far enough to be
/// taken as a drag, until the next touch begins.
/// </summary>
public class InputController : MonoBehaviour
{
	const float DragDistance = 10f;

	static InputController instance;

	public static InputController Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("InputController").AddComponent<InputController>();
			return instance;
		}
	}

	public bool IsTouchHandled { get; private set; }

	Vector2 touchStart;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (Input.touchCount == 0)
		{
			IsTouchHandled = false;
			return;
		}

		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Began)
		{
			touchStart = touch.position;
			IsTouchHandled = false;
		}
		else if ((touch.position - touchStart).magnitude > Tools.ScaleScalar(DragDistance))
		{
			IsTouchHandled = true;
		}
	}
}
