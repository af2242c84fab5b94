using UnityEngine;

public class SmokeEffect : MonoBehaviour {

    public Sprite smoke;
    public float density = 0.1f;
    Vector3 pos;
    Vector2 v;
    public float MovementSpeedFactor = 1.0f;
    float rot;
    public float rotationSpeedFactor = 1.0f;
    GameObject[] sprites = new GameObject[6];
    Vector2[] velocities = new Vector2[6];
    bool[] ready = new bool[6];
    Vector3[] parkLocations = new Vector3[2];
    float[] rotationSpeed = new float[6];
    float orgDistanceFromCameraX;
    private Camera mainCamera = null;

    private Transform classTransform = null;

    void Awake()
    {
        this.mainCamera = Camera.main;
        this.classTransform = this.transform;
    }

	// Use this for initialization
	void Start()
    {
        GameObject cloud;

        Vector3 scale = new Vector3();
        // fix scale with the current distance
        float dist = scale.x = scale.y = Vector3.Distance(this.mainCamera.transform.position, this.classTransform.position);
        scale.z = 1;
        print("new scale " + scale);

        // create the 6 clouds and add them to our list. We will move the clouds around from now on.
        for (int i = 0; i < 6; i++)
        {
            cloud = new GameObject();
            cloud.transform.parent = this.gameObject.transform;
            cloud.transform.localScale = scale;
            SpriteRenderer cloudSprite = cloud.AddComponent<SpriteRenderer>();
            // Use one sprite for every cloud.
            cloudSprite.sprite = smoke;
            Color color = Color.white;
            // set the clouds transparancy to the density
            color.a = density;
            cloudSprite.color = color;
            // the size of the sprite is just a bit bigger than the screens height so this rotation is needed for if the cloud is moving vertically. If the cloud is moving horizontally the screen is slightly less high then wide.
            cloud.transform.Rotate(Vector3.forward * Random.Range(-90f,90f));

            // some stuff to make the clouds move around a bit.
            v.x = getRandomXMovementSpeed();
            v.y = getRandomYMovementSpeed();
            velocities[i] = v;

            rot = getRandomRotationSpeed();
            rotationSpeed[i] = rot;

            sprites[i] = cloud;
        }

        // The six clouds fill the left, right and off-screen right columns, top and bottom, at
        // screen rows 1 and height-1.
        Vector3 pos = new Vector3();

        // Top left of view
        pos = this.mainCamera.ScreenToWorldPoint(
             new Vector3(0,
                         Screen.height - 1, dist));
        pos.z = classTransform.position.z;

        sprites[0].transform.position = pos;
        // Bottom left of view
        pos = this.mainCamera.ScreenToWorldPoint(
             new Vector3(0,
                         1   , dist));
        pos.z = classTransform.position.z;

        sprites[1].transform.position = pos;

        // Top right of view
        pos = this.mainCamera.ScreenToWorldPoint(
             new Vector3(Screen.width,
                         Screen.height - 1, dist));
        pos.z = classTransform.position.z;

        sprites[2].transform.position = pos;

        // Bottom right of view
        pos = this.mainCamera.ScreenToWorldPoint(
             new Vector3(Screen.width,
                         1, dist));
        pos.z = classTransform.position.z;

        sprites[3].transform.position = pos;

        // Top remainder
        pos = this.mainCamera.ScreenToWorldPoint(
             new Vector3(Screen.width * 2,
                         Screen.height - 1, dist));
        pos.z = classTransform.position.z;

        sprites[4].transform.position = pos;

        // Bottom remainder
        pos = this.mainCamera.ScreenToWorldPoint(
             new Vector3(Screen.width * 2,
                         1, dist));
        pos.z = classTransform.position.z;

        sprites[5].transform.position = pos;

        // top park spot
        parkLocations[0] = sprites[4].transform.position;
        // bottom park spot
        parkLocations[1] = sprites[5].transform.position;

        print("Parks " + parkLocations[0] + "  " + parkLocations[1]);
        sprites[0].name = "sprites[0]";
        sprites[1].name = "sprites[1]";
        sprites[2].name = "sprites[2]";
        sprites[3].name = "sprites[3]";
        sprites[4].name = "sprites[4]";
        sprites[5].name = "sprites[5]";
        // The placement of the clouds outside of view is set to the distance the clouds had
        // from the left side of the screen at startup.
        orgDistanceFromCameraX = parkLocations[0].x - this.mainCamera.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < 6; i++)
        {
            pos = sprites[i].transform.position;
            pos.x += velocities[i].x * Time.deltaTime;
            pos.y += velocities[i].y * Time.deltaTime;

            // The cloud just moves some random direction.
            sprites[i].transform.position = pos;

            // Rotate the clouds
            sprites[i].transform.Rotate(Vector3.forward * rotationSpeed[i]
                * Time.deltaTime);

            // if ready = true then it is visible in the viewing area. If the cloud is not set to 1 yet but it is visble, then you can turn the ready variable on.
            if (!ready[i] && sprites[i].renderer.IsVisibleFrom(this.mainCamera))
                ready[i] = true;

            // If the cloud is viewable (ready = true) and it is not anymore, then move it to the parking lot.
            if (ready[i] && !sprites[i].renderer.IsVisibleFrom(this.mainCamera))
            {
                // recycle this sprite at a different position

                pos = sprites[i].transform.position;
                // Even indices respawn at the top park spot and odd ones at the bottom.
                if (i % 2 == 0)
                {
                    parkLocations[0].x = this.mainCamera.transform.position.x + orgDistanceFromCameraX;
                    pos = parkLocations[0];
                }
                else
                {
                    parkLocations[1].x = this.mainCamera.transform.position.x + orgDistanceFromCameraX;
                    pos = parkLocations[1];
                }

                sprites[i].transform.position = pos;

                // new sped
                v.x = getRandomXMovementSpeed();
                v.y = getRandomYMovementSpeed();
                velocities[i] = v;
                rot = getRandomRotationSpeed();
                rotationSpeed[i] = rot;

                ready[i] = false;
            }
        }
	}

    float getRandomXMovementSpeed()
    {
        // Always negative, so clouds drift left, e.g. -0.1 to -0.3 with factor 1.
        return Random.Range(-0.1f * MovementSpeedFactor, -0.3f * MovementSpeedFactor);
    }

    float getRandomYMovementSpeed()
    {
        return Random.Range(-0.1f * MovementSpeedFactor, 0.1f * MovementSpeedFactor);
    }

    float getRandomRotationSpeed()
    {
        return Random.Range(-4f * rotationSpeedFactor, 4f * rotationSpeedFactor);
    }
}
