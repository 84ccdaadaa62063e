/*
 * Enemy with one hit point that alternates between firing a laser along its facing and turning in
 * place. Even turns shoot, and odd turns apply the next character of sequence, 0 for clockwise and
 * 1 for counterclockwise, cycling through the string. With an empty sequence every turn shoots.
 * The laser damages the player when they stand on one of the tiles hit, and queues a particle
 * effect per tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class Beholder : Enemy
{
    /// <summary>
    /// Sequence of moves: 0 moves clockwise, 1 counterclockwise (empty seq -> only shoot)
    /// </summary>
    [Tooltip("Sequence of moves: 0 moves clockwise, 1 counterclockwise (empty seq -> only shoot)")]
    public string sequence = string.Empty;
    private int sequence_index;
    private int turns_counter;

    private GameObject laserBeam;
    private GameObject laserBase;

    public override void Init()
    {
        base.Init();
        health = new Stat(1);
        laserBeam = Resources.Load("prefab/FX/laser_beam") as GameObject;
        laserBase = Resources.Load("prefab/FX/laser_base") as GameObject;

        // Init throws if sequence holds any character other than 0 or 1.
        if(!IsSequenceValid())
        {
            throw new System.Exception("BEHOLDER: Sequenza non corretta"+sequence);
        }
    }

    public override void LoadFromXml(ref System.Xml.XmlReader reader)
    {
        base.LoadFromXml(ref reader);
        sequence = reader.GetAttribute("sequence");
    }

    protected override void calculate_turn()
    {
        // Always int.MaxValue, the largest TurnOrder any enemy can have.
        TurnOrder = int.MaxValue;
    }

    private bool IsSequenceValid()
    {
        if(sequence == string.Empty)
        {
            return true;
        }
        string chars = "01";
        if(sequence.Length == 0)
        {
            return false;
        }
        foreach(char c in sequence)
        {
            if(!chars.Contains(c.ToString()))
            {
                return false;
            }
        }
        return true;
    }

    public override void ExecuteTurn()
    {
        if (turns_counter == 0 || sequence == string.Empty)
        {
            Laser();
        }
        else
        {
            switch (sequence[sequence_index])
            {
                case '0':
                    FaceTowards(Utils.SpinClockwise(facing));
                    break;
                case '1':
                    FaceTowards(Utils.SpinCounterclockwise(facing));
                    break;
            }
            // Example with sequence "01": turn 1 spins clockwise, turn 3 counterclockwise, turn 5
            // clockwise again, counting turns from 0.
            sequence_index = (sequence_index + 1) % sequence.Length;
        }
        // Toggles between 0 and 1, so shooting and turning alternate every turn.
        turns_counter = (turns_counter + 1) % 2;
    }

    private void Laser()
    {
        // When no tiles come back in the facing direction, there is no damage and no animation.
        List<Tile> tiles = GameManager.Instance.Map.GetTilesInDirection(Tile, facing, true);
        if(tiles.Count == 0)
        {
            return;
        }
        foreach(Tile t in tiles)
        {
            // A hit is found by comparing each tile's world position with the player's transform
            // position, not by map coordinates.
            if (t.gameObject.transform.position == GameManager.Instance.Player.transform.position)
            {
                GameManager.Instance.Player.Damage(1, this);
                GameManager.Instance.Player.Damage_Anim(1, this);
            } 
        }

        Laser_Anim(tiles);
    }

    private void Laser_Anim(List<Tile> tiles)
    {
        // tiles[0] gets the base prefab and every later tile gets a beam segment, all rotated
        // toward facing. They are given the beholder's last blocking animation as prev and, being
        // non-blocking, go to the separate non-blocking queue.
        Anim lastAnim = AnimationManager.GetLastAnim(this);
        AnimParticle p = new AnimParticle(this, laserBase, tiles[0].transform.position, Utils.GetAnimationRotation(facing), lastAnim);
        AnimationManager.EnqueueAnimation(this, p);
        for (int i = 1; i < tiles.Count; i++)
        {
            p = new AnimParticle(this, laserBeam, tiles[i].transform.position, Utils.GetAnimationRotation(facing), lastAnim);
            AnimationManager.EnqueueAnimation(this, p);
        }
    }


}
