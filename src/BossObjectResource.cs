/*
 * Pairs a boss id with two sprites, a full image and a face image, in a record Unity can serialize
 * and show in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class BossObjectResource 
{
    /// <summary>
    /// SerializeField keeps the private fields saved by Unity while code goes through the
    /// properties.
    /// </summary>
    [SerializeField]
    private int id;

    [SerializeField]
    private Sprite imageBoss;

    [SerializeField]
    private Sprite imageFaceBoss;

    public int Id 
    {
        get
        {
            return id;
        }
        // The setter accepts any id, duplicates included.
        set
        {
            id = value;
        }
    }

    public Sprite ImageBoss
    {
        get
        {
            return imageBoss;
        }
        set
        {
            imageBoss = value;
        }
    }

    public Sprite ImageFaceBoss
    {
        get
        {
            return imageFaceBoss;
        }
        set
        {
            imageFaceBoss = value;
        }
    }
}
