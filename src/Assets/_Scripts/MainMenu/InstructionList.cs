/*
 * Spawns a scrolling instruction line every timeBetweenInstructions seconds, cycling endlessly
 * through SetLinesHere after one slot is overwritten with the best recorded time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InstructionList : MonoBehaviour 
{
    [SerializeField]
    GameObject InstructionLinePrefab;

    [SerializeField]
    string[] SetLinesHere;
    Queue<string> ListOfInstructions;

    [SerializeField]
    float timeBetweenInstructions;

    [SerializeField]
    Vector3 StartPos;
    float _timer;

    [SerializeField]
    int HighscoreIndex = 10;

	// Use this for initialization
	void Start () 
    {
        ListOfInstructions = new Queue<string>();

        // Highscore is negative until a game is won, so a positive value means a recorded time,
        // shown to one decimal, e.g. 12.34 as 12.3; HighscoreIndex must fall inside SetLinesHere.
        if (Singleton.SI.Highscore > 0)
            SetLinesHere[HighscoreIndex] = ("Best Time: " + Singleton.SI.Highscore.ToString("N1"));
        else
            SetLinesHere[HighscoreIndex] = ("No times recorded yet");

        for (int i = 0; i < SetLinesHere.Length; ++i)
            ListOfInstructions.Enqueue(SetLinesHere[i]);

        _timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        _timer += Time.deltaTime;

        if (_timer > timeBetweenInstructions && ListOfInstructions.Count > 0)
        {
            GameObject _newLine = GameObject.Instantiate(InstructionLinePrefab, StartPos, Quaternion.identity) as GameObject;
            Instructions _instructionClone = _newLine.GetComponent<Instructions>();

            string _message = ListOfInstructions.Dequeue();
            _instructionClone.SetMessage(_message);
            // Putting the shown line back at the tail makes the list loop forever.
            ListOfInstructions.Enqueue(_message);

            _timer = 0.0f;
        }
	}
}
