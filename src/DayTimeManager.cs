/*
 * Runs the in-game clock for the work shift: each frame Update advances minutes by real seconds
 * while the shift is active, rolls minutes into hours, and redraws the day and time labels.
 * Reaching closeHour, or pressing N, calls EndWorkShift, which goes straight to
 * AdvanceToNextMorning and StartWorkShift in the same call, so the desk reopens at openHour of the
 * next day without waiting. Each StartWorkShift pushes the day number into FrontDeskManager and
 * starts its new day.
 */
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;

public class DayTimeManager : MonoBehaviour
{
    public static DayTimeManager Instance;

    [Header("Shift Settings")]
    public float openHour = 9f;    // 09:00 AM
    public float closeHour = 22f;  // 10:00 PM (22:00)

    [Header("UI Display References")]
    public TMP_Text dayText;
    public TMP_Text timeText;
    public TMP_Text shiftStatusText;

    [Header("Time Display Settings")]
    public bool use12HourClock = true; // Set to true for AM/PM display

    [Header("Current Time State")]
    public int currentDayIndex = 1;    // Starts at Day 1
    public float currentHour = 9f;     // Start at 9 AM
    public bool isShiftActive = false;

    public int currentDayOfWeek = 0;
    public float currentMinute = 0f;

    private readonly string[] daysOfWeek = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
    
    // Speed of time: 1 real second = 1 in-game minute. 
    private const float IN_GAME_MINUTES_PER_REAL_SECOND = 1f; 

    private void Awake()
    {
        // Set without a duplicate check, so the last DayTimeManager to wake becomes the instance.
        Instance = this;
        currentHour = openHour;
    }

    private void Start()
    {
        // FrontDeskManager also calls StartNewDay from its own Start, so both paths reach it at
        // scene start.
        StartWorkShift();
    }

    private void Update()
    {
        // 1. Listen for N key to skip to next day early
        if (Keyboard.current != null && Keyboard.current.nKey.wasPressedThisFrame)
        {
            Debug.Log("Skipping to next day via 'N' key...");
            // Ends the shift at any hour, which also moves to the next morning.
            EndWorkShift();
        }

        // 2. Advance Time
        if (isShiftActive)
        {
            AdvanceTime();
        }

        UpdateUI();
    }

    private void AdvanceTime()
    {
        // deltaTime prevents lag stutters from making time erratic
        currentMinute += Time.deltaTime; 

        // Time.deltaTime is added directly, so one real second is one in-game minute: from 09:00,
        // closeHour 22 is reached after 13 × 60 = 780 real seconds.
        if (currentMinute >= 60f)
        {
            // Subtracting 60 rather than zeroing keeps the overflow from a long frame.
            currentMinute -= 60f;
            currentHour++;

            if (currentHour >= closeHour)
            {
                // Hours only change on a minute rollover, so the shift ends exactly at 22:00.
                EndWorkShift();
            }
        }
    }

    public void StartWorkShift()
    {
        isShiftActive = true;
        currentHour = openHour;
        currentMinute = 0f;

        if (shiftStatusText != null) shiftStatusText.text = "Desk: OPEN";

        // Initialize the FrontDeskManager for this new day
        if (FrontDeskManager.Instance != null)
        {
            // Passes the day number before StartNewDay, so FrontDeskManager counts days from this
            // counter.
            FrontDeskManager.Instance.currentDay = currentDayIndex;
            FrontDeskManager.Instance.StartNewDay();
        }
    }

    public void EndWorkShift()
    {
        isShiftActive = false;
        currentHour = closeHour;
        currentMinute = 0f;

        // This CLOSED text is overwritten by OPEN within the same call, once StartWorkShift runs
        // again.
        if (shiftStatusText != null) shiftStatusText.text = "Desk: CLOSED";
        Debug.Log("Shift ended at 10:00 PM! Time to rest.");

        // Transition to the next morning
        AdvanceToNextMorning();
    }

    public void AdvanceToNextMorning()
    {
        currentDayIndex++;
        // Wraps after Sunday: index 6 becomes (6 + 1) % 7 = 0, Monday, while currentDayIndex keeps
        // counting.
        currentDayOfWeek = (currentDayOfWeek + 1) % daysOfWeek.Length;
        
        // Automatically reopen the desk at 9:00 AM
        StartWorkShift();
    }

    private void UpdateUI()
    {
        if (dayText != null) dayText.text = $"{daysOfWeek[currentDayOfWeek]}, Day {currentDayIndex}";

        if (timeText != null)
        {
            int hour = Mathf.FloorToInt(currentHour);
            int minute = Mathf.FloorToInt(currentMinute);

            if (use12HourClock)
            {
                // Example: hour 22 gives PM and 22 % 12 = 10, shown as 10:00 PM; hour 0 becomes 12
                // AM and hour 12 becomes 12 PM.
                string period = (hour >= 12) ? "PM" : "AM";
                int displayHour = hour % 12;
                if (displayHour == 0) displayHour = 12; // Handle 12 AM/PM correctly

                timeText.text = string.Format("{0:D2}:{1:D2} {2}", displayHour, minute, period);
            }
            else
            {
                timeText.text = string.Format("{0:D2}:{1:D2}", hour, minute);
            }
        }
    }
}
