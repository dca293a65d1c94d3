/*
 * Plain holder of seven string properties describing one game entry, with no behaviour of its own.
 */
using UnityEngine;

public class Game
{
    public string ID { get; set; }
    public string Type { get; set; }
    public string Name { get; set; }
    public string Icon { get; set; }
    public string Description { get; set; }
    public string Point { get; set; }
    public string Time { get; set; }
}
