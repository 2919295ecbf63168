/*
 * Shakes a camera with a decaying random offset and drives matching particles and audio.
 * StartEarthquake arms the shake and remembers the camera's position. Each Update then moves the
 * camera and lowers shake by decreaseFactor per second. Once shake reaches zero, it fades the
 * audio out, stops the particles, and restores the start values and camera position so the quake
 * can run again. The static shaking flag lets other code see that a quake is in progress.
 */
using UnityEngine;

public class EarthquakeScript : MonoBehaviour {

    public bool followPly;

    public GameObject camera;

    Vector3 startCameraPos;

    bool startEartquake;

    public float shakeAmount;
    public float decreaseFactor;
    public float shake;

    public ParticleSystem earthquakeParticles;
    ParticleSystem fallingRockParticles;

    public AudioSource earthquakeAudio;
    public GameObject player;

    public float fadeInSound;
    public float fadeOutSound;

    /// <summary>
    /// Static, so every instance shares it and the last one to write it wins.
    /// </summary>
    public static bool shaking;

    float shakeAmountStart;
    float decreaseFactorStart;
    float shakeStart;

    public bool finishedEarthquake;

    void Start() {
			
        if (earthquakeParticles != null) {
            // The particle instance is placed 5 units above the camera's start position and kept
            // in fallingRockParticles for Play and Stop.
            fallingRockParticles = Instantiate(earthquakeParticles, camera.transform.position + new Vector3(0, 5, 0), Quaternion.identity) as ParticleSystem;
        }

        shakeAmountStart = shakeAmount;
        decreaseFactorStart = decreaseFactor;
        shakeStart = shake;

        shaking = false;

    }

    public void StartEarthquake() {

        startEartquake = true;
        finishedEarthquake = false;
        startCameraPos = camera.transform.position;

    }

    void Update() {

        if (startEartquake) {

            shaking = true;

            if (shake > 0) {
                if (followPly) {
                    // When following the player, the shake is centred on the player plus the
                    // camera's vertical offset each frame. Otherwise the offset is added to the
                    // current position, so it builds up until ResetValues snaps the camera back.
                    camera.transform.localPosition = player.transform.position + Random.insideUnitSphere * shake + new Vector3(0, ChangeCameraSettings.offsetY, 0);
                } else {
                    camera.transform.localPosition = camera.transform.position + Random.insideUnitSphere * shake;
                }
                // Keeps z at -10 whatever the random offset gave.
                camera.transform.localPosition = new Vector3(camera.transform.localPosition.x, camera.transform.localPosition.y, -10);

                // The quake lasts shake / decreaseFactor seconds: shake 0.5 with a factor of 1
                // lasts about half a second.
                shake -= Time.deltaTime * decreaseFactor;
            } else {
                shake = 0f;
                if (earthquakeAudio != null) {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(fadeOutSound, "out", earthquakeAudio));
                }

                startEartquake = false;

                shaking = false;
                finishedEarthquake = true;

                if (fallingRockParticles != null) {
                    fallingRockParticles.Stop();
                }

                // Restores the start values so the quake can run again; finishedEarthquake stays
                // true until the next StartEarthquake.
                ResetValues();
            }
            if (earthquakeAudio != null) {
                // Runs on every frame of the quake. Play is called only when a particle prefab is
                // assigned, but the fade-in starts whenever the audio is not playing.
                if (!earthquakeAudio.isPlaying) {
                    if (earthquakeParticles != null) {
                        earthquakeAudio.Play();
                    }
                    if (fallingRockParticles != null) {
                        fallingRockParticles.Play();
                    }
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(fadeInSound, "in", earthquakeAudio));
                }
            }
        }
    }

    private void ResetValues() {
			
        shakeAmount = shakeAmountStart;
        decreaseFactor = decreaseFactorStart;
        shake = shakeStart;

        camera.transform.position = startCameraPos;

    }
}
