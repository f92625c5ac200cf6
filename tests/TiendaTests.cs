/*
 * Tests drive the shop through text commands sent to Program.Ejecutar, then check scene objects,
 * the balance from GetClientes and the alert texts. Nivel sets the level and starting balance, and
 * components are fetched again after a later Nivel call.
 */
using UnityEngine;
using Xunit;
using static Juego;

public class TiendaTests
{
    [Fact]
    public void ComprarUnCajeroCuestaSuPrecioHastaElLimiteDelNivel()
    {
        Nivel(1, ("Clientes", 2000));
        var tienda = C<TiendaModulos>();
        var iu = C<IULevel>();
        Program.Ejecutar("button TiendaModulos.ComprarCajero 1");
        Assert.True(tienda.GameObjectCajeros[1].activeSelf);
        Assert.Equal("SpriteCajeros1", GameObject.Find("Caja01/CajaTexture").GetComponent<SpriteRenderer>().sprite.name);
        // The balance drops from 2000 to 500, so cashier 1 costs 1500.
        Assert.Equal(500, iu.GetClientes());
        Assert.Equal("0,1", tienda.EstadoCajas[0]);
        Assert.Equal(2, tienda.GetCajeros().Count);
        Frames(1);
        Program.Ejecutar("button TiendaModulos.ComprarCajero 0");
        // At level 1 a second cashier purchase is refused with the limit message, and slot 2 stays
        // inactive.
        Assert.StartsWith("No puedes mejorar mas tus servicios", tienda.mens.TituloMensaje.text);
        Assert.Equal("SpriteAlert0", tienda.ImageMsgAlert.sprite.name);
        Assert.False(tienda.GameObjectCajeros[2].activeSelf);

        Nivel(2, ("Clientes", 100));
        Program.Ejecutar("button TiendaModulos.ComprarCajero 0");
        // With only 100 the purchase fails and the balance stays 100.
        Assert.StartsWith("No tienes suficiente dinero", C<UIDataPlayer>().TituloMensaje.text);
        Assert.Equal(100, C<IULevel>().GetClientes());
    }

    [Fact]
    public void ComprarUnaOficinaLaAbreYLasFlechasMuevenLaCamara()
    {
        Nivel(3, ("Clientes", 6000));
        var iu = C<IULevel>();
        Program.Ejecutar("button TiendaModulos.ComprarOficina 4");
        // Office 4 costs 5000, so 6000 leaves 1000.
        Assert.Equal(1000, iu.GetClientes());
        Assert.True(C<TiendaModulos>().GameObjectCajeros[3].activeSelf);
        Assert.True(iu.FlechasCuerpo[1].activeSelf && !iu.FlechasCuerpo[0].activeSelf);
        // ChangeMap true moves the camera to x 20 and swaps the visible arrow; false returns it to
        // x 0.
        Program.Ejecutar("button IULevel.ChangeMap true");
        Assert.Equal(new Vector3(20, 10, 0), iu.MainCamera.position);
        Assert.True(iu.FlechasCuerpo[0].activeSelf && !iu.FlechasCuerpo[1].activeSelf);
        Program.Ejecutar("button IULevel.ChangeMap false");
        Assert.Equal(new Vector3(0, 10, 0), iu.MainCamera.position);

        Nivel(0, ("Clientes", 6000));
        Program.Ejecutar("button TiendaModulos.ComprarOficina 4");
        // At level 0 the office is refused even with 6000, and EcenasMapas keeps one entry.
        Assert.StartsWith("No puedes adquirir este servicio", C<UIDataPlayer>().TituloMensaje.text);
        Assert.Single(C<IULevel>().EcenasMapas);
    }
}
