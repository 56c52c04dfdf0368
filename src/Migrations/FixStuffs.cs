/*
 * Changes the database schema for AppDbContext through Entity Framework Core migrations. Up adds
 * train link columns to several tables, creates two new tables, then adds indexes and foreign
 * keys, in that order, so that each constraint's columns and principal tables already exist. Down
 * undoes the same changes in the opposite dependency order: constraints first, then the new
 * tables, then indexes, then columns. The other part of this partial class carries the attributes
 * that bind it to AppDbContext and give it the migration id that sets its place in the migration
 * sequence.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace QLKhachSanAPI.Migrations
{
    /// <inheritdoc />
    public partial class FixStuffs : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so the defaultValue of 0 is what fills it in rows that
            // already exist in Trains when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "SoLuongThanhVien",
                table: "Trains",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // This is the only TrainId added here as nullable, so OtpMenus rows can exist without
            // a train. Its foreign key further down still checks any value that is set.
            migrationBuilder.AddColumn<Guid>(
                name: "TrainId",
                table: "OtpMenus",
                type: "uniqueidentifier",
                nullable: true);

            // Because the column is NOT NULL, every existing OtpCars row gets the given default.
            // The foreign key to Trains added later checks these values against Trains.Id when it
            // is created.
            migrationBuilder.AddColumn<Guid>(
                name: "TrainId",
                table: "OtpCars",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // HinhAnh is nullable with no default, so existing MonAns rows keep NULL. Nothing else
            // in this migration refers to it.
            migrationBuilder.AddColumn<string>(
                name: "HinhAnh",
                table: "MonAns",
                type: "nvarchar(max)",
                nullable: true);

            // MenuCoTrans, HanhLyCoTrans, Carts and CartDetails get the same NOT NULL TrainId with
            // a default as OtpCars. Each is later indexed and bound by a Restrict foreign key.
            migrationBuilder.AddColumn<Guid>(
                name: "TrainId",
                table: "MenuCoTrans",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            migrationBuilder.AddColumn<Guid>(
                name: "TrainId",
                table: "HanhLyCoTrans",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            migrationBuilder.AddColumn<Guid>(
                name: "TrainId",
                table: "Carts",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // hanhLyCoTranTrainId and otpCarTrainId are optional, nullable references. The foreign
            // keys added further down point both of them at Carts.Id.
            migrationBuilder.AddColumn<Guid>(
                name: "hanhLyCoTranTrainId",
                table: "CartDetails",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "otpCarTrainId",
                table: "CartDetails",
                type: "uniqueidentifier",
                nullable: true);

            // This non-nullable TrainId on CartDetails is bound to Carts.Id, not to Trains, by the
            // foreign key FK_CartDetails_Carts_TrainId further down.
            migrationBuilder.AddColumn<Guid>(
                name: "TrainId",
                table: "CartDetails",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // The new table and its two foreign keys are created in one call. This works because
            // Menus and ToaNhas must already exist from earlier migrations.
            migrationBuilder.CreateTable(
                name: "OtpCarNoTranCoDanhSachCuaTrains",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ToaNhaId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    MenuToaNhaId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    BRStatus = table.Column<string>(type: "varchar(30)", unicode: false, maxLength: 30, nullable: true),
                    Quantity = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Id has no default or identity setting here, so the application must supply
                    // each Guid key when it inserts a row.
                    table.PrimaryKey("PK_OtpCarNoTranCoDanhSachCuaTrains", x => x.Id);
                    // Both references are nullable, and Restrict blocks deleting a Menus or
                    // ToaNhas row while a row here still points to it.
                    table.ForeignKey(
                        name: "FK_OtpCarNoTranCoDanhSachCuaTrains_Menus_MenuToaNhaId",
                        column: x => x.MenuToaNhaId,
                        principalTable: "Menus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_OtpCarNoTranCoDanhSachCuaTrains_ToaNhas_ToaNhaId",
                        column: x => x.ToaNhaId,
                        principalTable: "ToaNhas",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // This table has the same shape as the previous one, but it adds an int DonGia and has
            // no menu reference. ToaNha is its only foreign key.
            migrationBuilder.CreateTable(
                name: "OtpCarNoTrans",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ToaNhaId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DonGia = table.Column<int>(type: "int", nullable: false),
                    BRStatus = table.Column<string>(type: "varchar(30)", unicode: false, maxLength: 30, nullable: true),
                    Quantity = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OtpCarNoTrans", x => x.Id);
                    table.ForeignKey(
                        name: "FK_OtpCarNoTrans_ToaNhas_ToaNhaId",
                        column: x => x.ToaNhaId,
                        principalTable: "ToaNhas",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Each foreign key column gets its own non-unique index. This speeds up joins and the
            // referential checks made when a principal row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_OtpMenus_TrainId",
                table: "OtpMenus",
                column: "TrainId");

            migrationBuilder.CreateIndex(
                name: "IX_OtpCars_TrainId",
                table: "OtpCars",
                column: "TrainId");

            migrationBuilder.CreateIndex(
                name: "IX_MenuCoTrans_TrainId",
                table: "MenuCoTrans",
                column: "TrainId");

            migrationBuilder.CreateIndex(
                name: "IX_HanhLyCoTrans_TrainId",
                table: "HanhLyCoTrans",
                column: "TrainId");

            migrationBuilder.CreateIndex(
                name: "IX_Carts_TrainId",
                table: "Carts",
                column: "TrainId");

            migrationBuilder.CreateIndex(
                name: "IX_CartDetails_hanhLyCoTranTrainId",
                table: "CartDetails",
                column: "hanhLyCoTranTrainId");

            migrationBuilder.CreateIndex(
                name: "IX_CartDetails_otpCarTrainId",
                table: "CartDetails",
                column: "otpCarTrainId");

            migrationBuilder.CreateIndex(
                name: "IX_CartDetails_TrainId",
                table: "CartDetails",
                column: "TrainId");

            // The indexes for the two new tables are created separately even though those tables
            // already declared their foreign keys inline. The index names follow the
            // IX_<table>_<column> pattern that Down uses to drop them.
            migrationBuilder.CreateIndex(
                name: "IX_OtpCarNoTranCoDanhSachCuaTrains_MenuToaNhaId",
                table: "OtpCarNoTranCoDanhSachCuaTrains",
                column: "MenuToaNhaId");

            migrationBuilder.CreateIndex(
                name: "IX_OtpCarNoTranCoDanhSachCuaTrains_ToaNhaId",
                table: "OtpCarNoTranCoDanhSachCuaTrains",
                column: "ToaNhaId");

            migrationBuilder.CreateIndex(
                name: "IX_OtpCarNoTrans_ToaNhaId",
                table: "OtpCarNoTrans",
                column: "ToaNhaId");

            // Foreign keys are added only after every column and index exists. With Restrict,
            // deleting a Trains row fails while any Carts row still references it.
            migrationBuilder.AddForeignKey(
                name: "FK_Carts_Trains_TrainId",
                table: "Carts",
                column: "TrainId",
                principalTable: "Trains",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // No onDelete is passed here or for otpCarTrainId, so the builder's default
            // referential action applies instead of the explicit Restrict used elsewhere.
            migrationBuilder.AddForeignKey(
                name: "FK_CartDetails_Carts_hanhLyCoTranTrainId",
                table: "CartDetails",
                column: "hanhLyCoTranTrainId",
                principalTable: "Carts",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_CartDetails_Carts_otpCarTrainId",
                table: "CartDetails",
                column: "otpCarTrainId",
                principalTable: "Carts",
                principalColumn: "Id");

            // CartDetails.TrainId references Carts.Id. So a Carts row with detail rows cannot be
            // deleted until those CartDetails rows are removed or repointed.
            migrationBuilder.AddForeignKey(
                name: "FK_CartDetails_Carts_TrainId",
                table: "CartDetails",
                column: "TrainId",
                principalTable: "Carts",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // HanhLyCoTrans, MenuCoTrans, OtpCars and OtpMenus are all tied to Trains.Id with
            // Restrict. Together with Carts, this makes a Trains row undeletable while any of
            // these tables reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_HanhLyCoTrans_Trains_TrainId",
                table: "HanhLyCoTrans",
                column: "TrainId",
                principalTable: "Trains",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_MenuCoTrans_Trains_TrainId",
                table: "MenuCoTrans",
                column: "TrainId",
                principalTable: "Trains",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_OtpCars_Trains_TrainId",
                table: "OtpCars",
                column: "TrainId",
                principalTable: "Trains",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_OtpMenus_Trains_TrainId",
                table: "OtpMenus",
                column: "TrainId",
                principalTable: "Trains",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys are dropped first because SQL Server will not drop an index or a
            // column that a constraint still depends on. If they were dropped later, the DropIndex
            // and DropColumn steps below would fail.
            migrationBuilder.DropForeignKey(
                name: "FK_Carts_Trains_TrainId",
                table: "Carts");

            migrationBuilder.DropForeignKey(
                name: "FK_CartDetails_Carts_hanhLyCoTranTrainId",
                table: "CartDetails");

            migrationBuilder.DropForeignKey(
                name: "FK_CartDetails_Carts_otpCarTrainId",
                table: "CartDetails");

            migrationBuilder.DropForeignKey(
                name: "FK_CartDetails_Carts_TrainId",
                table: "CartDetails");

            migrationBuilder.DropForeignKey(
                name: "FK_HanhLyCoTrans_Trains_TrainId",
                table: "HanhLyCoTrans");

            migrationBuilder.DropForeignKey(
                name: "FK_MenuCoTrans_Trains_TrainId",
                table: "MenuCoTrans");

            migrationBuilder.DropForeignKey(
                name: "FK_OtpCars_Trains_TrainId",
                table: "OtpCars");

            migrationBuilder.DropForeignKey(
                name: "FK_OtpMenus_Trains_TrainId",
                table: "OtpMenus");

            // Dropping the two new tables also removes their inline keys and indexes. This is why
            // their IX_ indexes are not dropped one by one below.
            migrationBuilder.DropTable(
                name: "OtpCarNoTranCoDanhSachCuaTrains");

            migrationBuilder.DropTable(
                name: "OtpCarNoTrans");

            // The indexes must be removed before their columns, because SQL Server refuses to drop
            // a column that an index still uses.
            migrationBuilder.DropIndex(
                name: "IX_OtpMenus_TrainId",
                table: "OtpMenus");

            migrationBuilder.DropIndex(
                name: "IX_OtpCars_TrainId",
                table: "OtpCars");

            migrationBuilder.DropIndex(
                name: "IX_MenuCoTrans_TrainId",
                table: "MenuCoTrans");

            migrationBuilder.DropIndex(
                name: "IX_HanhLyCoTrans_TrainId",
                table: "HanhLyCoTrans");

            migrationBuilder.DropIndex(
                name: "IX_Carts_TrainId",
                table: "Carts");

            migrationBuilder.DropIndex(
                name: "IX_CartDetails_hanhLyCoTranTrainId",
                table: "CartDetails");

            migrationBuilder.DropIndex(
                name: "IX_CartDetails_otpCarTrainId",
                table: "CartDetails");

            migrationBuilder.DropIndex(
                name: "IX_CartDetails_TrainId",
                table: "CartDetails");

            // Dropping a column discards its data. Rolling back loses every SoLuongThanhVien value
            // and every TrainId link written since Up ran, and running Up again only restores the
            // defaults.
            migrationBuilder.DropColumn(
                name: "SoLuongThanhVien",
                table: "Trains");

            migrationBuilder.DropColumn(
                name: "TrainId",
                table: "OtpCars");

            // Rolling back deletes every image value stored in MonAns.HinhAnh, with no copy kept
            // anywhere.
            migrationBuilder.DropColumn(
                name: "HinhAnh",
                table: "MonAns");

            migrationBuilder.DropColumn(
                name: "TrainId",
                table: "OtpMenus");

            migrationBuilder.DropColumn(
                name: "TrainId",
                table: "MenuCoTrans");

            migrationBuilder.DropColumn(
                name: "TrainId",
                table: "HanhLyCoTrans");

            migrationBuilder.DropColumn(
                name: "TrainId",
                table: "Carts");

            // The two optional CartDetails references go last along with TrainId. Their foreign
            // keys and indexes were already removed above, so nothing depends on them at this
            // point.
            migrationBuilder.DropColumn(
                name: "hanhLyCoTranTrainId",
                table: "CartDetails");

            migrationBuilder.DropColumn(
                name: "otpCarTrainId",
                table: "CartDetails");

            migrationBuilder.DropColumn(
                name: "TrainId",
                table: "CartDetails");
        }
    }
}
