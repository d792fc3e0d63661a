/*
 * Turns keyboard state into an EntityUserInput for the input manager's generator list. Changes are
 * staged in a private input object and flagged dirty. GetInput copies the staged values into the
 * caller's record only when something changed, then clears the flag. While the manager disables
 * move input, both direction vectors are forced to zero in the staged copy and in the record. The
 * component registers on Start and unregisters on OnDestroy, so the manager polls it only while it
 * exists.
 */
using PelveBex.EvilOfDarkness.Client;
using UnityEngine;

public sealed class EodInputKeyboard : MonoBehaviour, IEntityInputGenerator
{
    /// <summary>
    /// UpdateMove and UpdateSkill set this on any change, and GetInput clears it after a copy.
    /// While move input is disabled, GetInput leaves it set, so pending changes are delivered once
    /// input is enabled again.
    /// </summary>
    private bool dirty = false;

    /// <summary>
    /// This staged copy belongs to this component. Its arrays must be no longer than the record's
    /// arrays, because GetInput copies them whole from index 0.
    /// </summary>
    private EntityUserInput input = new EntityUserInput();


    public void GetInput(EntityUserInput recordInput)
    {
        // 플레이어가 입력 값을 사용 못하면 움직이지 못하게 하기 - 강제로 랙 걸리게 할때
        // 강제 데스 이벤트 할때 씀.
        if (!EodInputManager.Get.EnableMoveInput)
        {
          
            // Only the direction vectors are zeroed here; attack and skill flags in the record
            // keep their last values.
            input.direction = Vector2.zero;
            input.inputDirection = Vector2.zero;
            recordInput.direction = input.direction;
            recordInput.inputDirection = input.inputDirection;
            return;
        }

        if (dirty)
        {
            recordInput.direction = input.direction;
            recordInput.inputDirection = input.inputDirection;
            recordInput.pressedBaseAttack = input.pressedBaseAttack;
            // CopyTo writes element by element into the record's existing arrays, so any reader
            // holding those arrays sees the new values.
            input.pressedSkills.CopyTo(recordInput.pressedSkills, 0);
            input.presTeerNumber.CopyTo(recordInput.presTeerNumber, 0);
            input._LastKeyNumber.CopyTo(recordInput._LastKeyNumber, 0);

            dirty = false;
        }
    }

    /// <summary>
    /// Zeroes only the two direction vectors, in the staged copy and in the record; skill state and
    /// the dirty flag are untouched.
    /// </summary>
    public void InitInput(EntityUserInput recordInput)
    {
        input.direction = Vector2.zero;
        input.inputDirection = Vector2.zero;
        recordInput.direction = input.direction;
        recordInput.inputDirection = input.inputDirection;
    }



    void Start()
    {
        EodInputManager.Get.RegisterGenerator(this);
    }

    void OnDestroy()
    {
        EodInputManager.Get.UnRegisterGenerator(this);
    }

    void Update()
    {
        // Holds the staged directions at zero while input is disabled, without marking dirty; in
        // the same state, GetInput zeroes the record itself.
        if (!EodInputManager.Get.EnableMoveInput)
        {
            input.direction = Vector2.zero;
            input.inputDirection = Vector2.zero;
            return;
        }
    }

    /// <summary>
    /// Reads the two axes and stores their unit direction in both vectors. It marks dirty only when
    /// the result differs from the staged direction.
    /// </summary>
    void UpdateMove()
    {
        Vector2 inputDirection = Vector2.zero;

        inputDirection.x = Input.GetAxis("Horizontal");
        inputDirection.y = Input.GetAxis("Vertical");
        // Normalizing gives every non-zero axis reading full length: (0.3, 0) becomes (1, 0) and
        // (1, 1) becomes about (0.707, 0.707), while (0, 0) stays zero.
        inputDirection.Normalize();

        if (inputDirection != input.direction)
        {
            dirty = true;
            input.direction = inputDirection;
            input.inputDirection = inputDirection;
        }
    }

    /// <summary>
    /// Samples presses and releases for the base attack and the skill slots, and sets the global
    /// time scale from the number keys.
    /// </summary>
    void UpdateSkill()
    {
        // In each pair GetKeyDown is tested before GetKeyUp, so if both happen in one frame only
        // the press is recorded.
        if (Input.GetKeyDown(KeyCode.Keypad0))
        {
            dirty = true;
            input.pressedBaseAttack = true;
        }
        else if (Input.GetKeyUp(KeyCode.Keypad0))
        {
            dirty = true;
            input.pressedBaseAttack = false;
        }

        // Time scale changes do not mark dirty and do not touch the input record.
        if (Input.GetKeyDown("1"))
        {
            Time.timeScale = 1f;
        }
        if (Input.GetKeyDown("2"))
        {
            Time.timeScale = 0.1f;
        }
        if (Input.GetKeyDown("3"))
        {
            Time.timeScale = 0.5f;
        }
        if (Input.GetKeyDown("4"))
        {
            Time.timeScale = 2f;
        }
        if (Input.GetKeyDown("5"))
        {
            Time.timeScale = 10f;
        }


        // Keypad1 to 3 share skill slot 0 and store the numbers 0, 1 and 2. In every group below,
        // the slot index is the stored number divided by 3. LastKeyNumber receives the slot. A
        // release also writes its number, so releasing any key of a group clears the shared flag
        // even if another key of that group is still held.
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            dirty = true;
            input.pressedSkills[0] = true;
            input.presTeerNumber[0] = 0;
            input.LastKeyNumber = 0;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad1))
        {
            dirty = true;
            input.pressedSkills[0] = false;
            input.presTeerNumber[0] = 0;
            input.LastKeyNumber = 0;


        }

        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            dirty = true;
            input.pressedSkills[0] = true;
            input.presTeerNumber[0] = 1;
            input.LastKeyNumber = 0;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad2))
        {
            dirty = true;
            input.pressedSkills[0] = false;
            input.presTeerNumber[0] = 1;
            input.LastKeyNumber = 0;


        }

        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            dirty = true;
            input.pressedSkills[0] = true;
            input.presTeerNumber[0] = 2;
            input.LastKeyNumber = 0;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad3))
        {
            dirty = true;
            input.pressedSkills[0] = false;
            input.presTeerNumber[0] = 2;
            input.LastKeyNumber = 0;


        }

        // Same pattern for slot 1: Keypad4 to 6 store 3, 4 and 5.
        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            dirty = true;
            input.pressedSkills[1] = true;
            input.presTeerNumber[1] = 3;
            input.LastKeyNumber = 1;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad4))
        {
            dirty = true;
            input.pressedSkills[1] = false;
            input.presTeerNumber[1] = 3;
            input.LastKeyNumber = 1;


        }

        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            dirty = true;
            input.pressedSkills[1] = true;
            input.presTeerNumber[1] = 4;
            input.LastKeyNumber = 1;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad5))
        {
            dirty = true;
            input.pressedSkills[1] = false;
            input.presTeerNumber[1] = 4;
            input.LastKeyNumber = 1;


        }

        if (Input.GetKeyDown(KeyCode.Keypad6))
        {
            dirty = true;
            input.pressedSkills[1] = true;
            input.presTeerNumber[1] = 5;
            input.LastKeyNumber = 1;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad6))
        {
            dirty = true;
            input.pressedSkills[1] = false;
            input.presTeerNumber[1] = 5;
            input.LastKeyNumber = 1;


        }


        // Slot 2: Keypad7 to 9 store 6, 7 and 8.
        if (Input.GetKeyDown(KeyCode.Keypad7))
        {
            dirty = true;
            input.pressedSkills[2] = true;
            input.presTeerNumber[2] = 6;
            input.LastKeyNumber = 2;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad7))
        {
            dirty = true;
            input.pressedSkills[2] = false;
            input.presTeerNumber[2] = 6;
            input.LastKeyNumber = 2;


        }

        if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            dirty = true;
            input.pressedSkills[2] = true;
            input.presTeerNumber[2] = 7;
            input.LastKeyNumber = 2;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad8))
        {
            dirty = true;
            input.pressedSkills[2] = false;
            input.presTeerNumber[2] = 7;
            input.LastKeyNumber = 2;


        }

        if (Input.GetKeyDown(KeyCode.Keypad9))
        {
            dirty = true;
            input.pressedSkills[2] = true;
            input.presTeerNumber[2] = 8;
            input.LastKeyNumber = 2;


        }
        else if (Input.GetKeyUp(KeyCode.Keypad9))
        {
            dirty = true;
            input.pressedSkills[2] = false;
            input.presTeerNumber[2] = 8;
            input.LastKeyNumber = 2;


        }

        // Slot 3 uses J, K and L instead of keypad keys and stores 9, 10 and 11.
        if (Input.GetKeyDown(KeyCode.J))
        {
            dirty = true;
            input.pressedSkills[3] = true;
            input.presTeerNumber[3] = 9;
            input.LastKeyNumber = 3;


        }
        else if (Input.GetKeyUp(KeyCode.J))
        {
            dirty = true;
            input.pressedSkills[3] = false;
            input.presTeerNumber[3] = 9;
            input.LastKeyNumber = 3;


        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            dirty = true;
            input.pressedSkills[3] = true;
            input.presTeerNumber[3] = 10;
            input.LastKeyNumber = 3;


        }
        else if (Input.GetKeyUp(KeyCode.K))
        {
            dirty = true;
            input.pressedSkills[3] = false;
            input.presTeerNumber[3] = 10;
            input.LastKeyNumber = 3;


        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            dirty = true;
            input.pressedSkills[3] = true;
            input.presTeerNumber[3] = 11;
            input.LastKeyNumber = 3;


        }
        else if (Input.GetKeyUp(KeyCode.L))
        {
            dirty = true;
            input.pressedSkills[3] = false;
            input.presTeerNumber[3] = 11;
            input.LastKeyNumber = 3;


        }

        //----------------------------------------------------------------------        

        if (Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            // Slot 4 follows the same rule with the number 12 but leaves LastKeyNumber unchanged;
            // the sixth slot (index 5) is never written here.
            dirty = true;
            input.pressedSkills[4] = true;
            input.presTeerNumber[4] = 12;


        }
        else if (Input.GetKeyUp(KeyCode.KeypadPeriod))
        {
            dirty = true;
            input.pressedSkills[4] = false;
            input.presTeerNumber[4] = 12;


        }


    }
}
