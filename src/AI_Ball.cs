/*
 * Blends three animation clips on one Animation component: Start puts them on layers 0 to 2 with
 * zero weight and plays all three, then Update sets their weights every frame from the two public
 * values.
 */
using UnityEngine;




public class AI_Ball : MonoBehaviour
{
    public float fParaboValue;
    public float fLiftValue;
    public AnimationClip acNormal;
    public AnimationClip acLift;
    public AnimationClip acParabolHeight;
    public Animation aniSolver;

    private Vector3 vStartPosition;


    void Start()
    {
        vStartPosition = transform.position;
        aniSolver[acNormal.name].layer = 0;
        aniSolver[acLift.name].layer = 1;
        aniSolver[acParabolHeight.name].layer = 2;
        aniSolver[acNormal.name].weight = 0;
        aniSolver[acLift.name].weight = 0;
        aniSolver[acParabolHeight.name].weight = 0;
        aniSolver.Play(acNormal.name);
        aniSolver.Play(acLift.name);
        aniSolver.Play(acParabolHeight.name);
    }

    void Update()
    {
        // The normal clip takes the remainder, so the three weights always sum to 1: fParaboValue
        // 0.3 and fLiftValue 0.2 give normal 0.5.
        aniSolver[acNormal.name].weight = 1 - fParaboValue - fLiftValue;
        aniSolver[acLift.name].weight = fLiftValue;
        aniSolver[acParabolHeight.name].weight = fParaboValue;
    }
}
