/*
 * A data holder whose particle colour and spawn point are written by gaze targets such as
 * GazeColorSampler.
 */
using UnityEngine;

public class ParticleColorSource : MonoBehaviour
{
	public GameObject spawnPoint;
	public Renderer materialSource;
	public Color particleColor = Color.white;
}
