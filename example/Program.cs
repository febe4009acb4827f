// The start: plays Unity's part for the title scene (TitleScene), runs its frames until the title is ready, presses
// start as a user would and prints what shows. Given a name, it creates a character of that name and prints the list.
using System;
using UnityEngine;
using UnityEngine.UI;

var scene = new TitleScene();
while (!scene.btn_start.activeSelf)
{
    Loop.Frame();
}
Console.WriteLine($"Title ready: loading image {Shown(scene.img_loading)}, start button {Shown(scene.btn_start)}");

Console.WriteLine("> start");
scene.title.OnClick_start();
Loop.Run(0.1f);
Print();

if (args.Length > 0)
{
    if (scene.pn_list.activeInHierarchy && scene.btn_add.activeSelf)
    {
        Console.WriteLine("> add a character");
        scene.selector.TryAddNewCharacter();
        Loop.Run(0.1f);
        Print();
    }
    Console.WriteLine("> create");
    scene.selector.OnClick_createPawn();
    Print();
    Console.WriteLine($"> type \"{args[0]}\", OK");
    scene.input.text = args[0];
    scene.jui.OnClick_inputOk();
    Loop.Run(0.1f);
    Print();
}

void Print()
{
    if (scene.pn_list.activeInHierarchy)
    {
        Console.WriteLine($"Character list \"{scene.txt_listTitle.text}\", add-character button {Shown(scene.btn_add)}:");
        foreach (Text txt in scene.liRoot.GetComponentsInChildren<Text>())
        {
            Console.WriteLine("  - " + txt.text);
        }
    }
    if (scene.pn_create.activeInHierarchy)
    {
        Console.WriteLine($"Creation browser: {scene.txt_pawnName.text} (prev {Shown(scene.btn_prev)}, next {Shown(scene.btn_next)})");
        Console.WriteLine("  " + scene.txt_pawnDescription.text.Replace("\n", "\n  "));
    }
    if (scene.pn_input.activeInHierarchy)
    {
        Console.WriteLine($"Name input open ({scene.input.contentType})");
    }
}

static string Shown(GameObject _go) => _go.activeInHierarchy ? "shown" : "hidden";
